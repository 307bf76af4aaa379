/*
 * Moves a cloud along world x at speed units per second, and when maxDriftDistance is positive,
 * removes this component once the cloud is farther than that from its start, which stops it
 * moving.
 */
using UnityEngine;

public class CloudMovement : MonoBehaviour {

	public float speed; 
	private float _startX;
	/// <summary>
	/// Zero or negative, as with the default -1, means there is no distance limit.
	/// </summary>
	public float maxDriftDistance = -1;

	// Use this for initialization
	void Start () {
		_startX = gameObject.transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 currentPos = gameObject.transform.position;
		currentPos.x += speed * Time.deltaTime;
		gameObject.transform.position = currentPos;
		if( maxDriftDistance > 0 )
		{
			float driftedDist = Mathf.Abs( _startX - currentPos.x );
			if( driftedDist > maxDriftDistance )
			{
				Destroy( this );
			}
		}
	}
}
