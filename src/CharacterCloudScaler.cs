/*
 * Makes the object breathe by shrinking its scale by up to 10 percent along a sine wave, with a
 * random phase so copies differ.
 */
using UnityEngine;

public class CharacterCloudScaler : MonoBehaviour {
	// Caller: Character Cloud
	#region
	#endregion

	// Internal
	#region
	private const float _SCALING_DECREASE_FACTOR = 0.1f;

	private Vector3 _originalLocalScale;
	private float _timeOffset = 0;

	private void Start() {
		_timeOffset = Random.Range(0.0f, 2.0f);
		
		_originalLocalScale = transform.localScale;
	}
	
	private void Update() {
		// A sine of 1 gives a factor of 0.9 and a sine of -1 gives 1.0; the cycle repeats every π
		// seconds.
		float newScaleFactor = (1 - ((Mathf.Sin((Time.time + _timeOffset) * 2) + 1) / 2) * _SCALING_DECREASE_FACTOR);
		
		transform.localScale = new Vector3(_originalLocalScale.x * newScaleFactor, _originalLocalScale.y * newScaleFactor, 1);
	}
	#endregion
}
