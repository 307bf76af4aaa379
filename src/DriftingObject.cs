/*
 * Drifts this object right along world x while drifting is true, at its own speed picked in Start
 * between 0.25 and 0.4 units per second.
 */
using UnityEngine;

public class DriftingObject : MonoBehaviour {
	
	private const float _DRIFT_FACTOR_MIN = 0.25f;
	private const float _DRIFT_FACTOR_MAX = 0.4f;
	
	private float _driftFactor;
	private bool _drifting = true;
	
	// Use this for initialization
	void Start () 
	{
		_driftFactor = UnityEngine.Random.Range( _DRIFT_FACTOR_MIN, _DRIFT_FACTOR_MAX );
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( _drifting )
		{
			Vector3 currentPos = transform.position;
			currentPos.x += _driftFactor * Time.deltaTime;
			transform.position = currentPos;
		}
	}
	
	public bool drifting
	{
		get{ return _drifting; }
		set{ _drifting = value; }
	}
}
