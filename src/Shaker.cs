/*
 * Shakes a set of target objects. StartEffect arms a countdown from the duration set by Init. Each
 * UpdateEffect call moves every target to its stored initial local position plus one shared random
 * offset. When time runs out it restores the positions and reports completion.
 */
using UnityEngine;

public class Shaker : GraphicalEffect {
	// Caller: ScreenEffects
	#region
	protected Vector2 _shakeAmount;
	protected float _duration;

	public void Init(Vector2 shakeAmount, float duration) {
		_shakeAmount = shakeAmount;
		_duration = duration;
		_targetObjects = null;
		_timeLeft = 0;
		_initialPositions = null;
	}
	#endregion

	// Caller: GraphicalEffects
	#region
	protected float _timeLeft = 0;

	public override void StartEffect(BaseEvent evt) {
		_timeLeft = _duration;
	}

	public override void StopEffect() {
		_timeLeft = 0;
		_PlaceAtInitialPositions();
	}

	public override void UpdateEffect() {
		_timeLeft -= Time.deltaTime;

		// A negative duration never ends on its own; only StopEffect ends it.
		if(_timeLeft > 0 || _duration < 0) {
			_PlaceAtRandomPositions();
		}
		else {
			StopEffect();
			OnEffectCompleted();
		}
	}
	#endregion

	// Internal
	#region
	virtual protected void _PlaceAtRandomPositions() {
		// One offset per frame applies to all targets, so they move together. Offsets are taken
		// from the stored positions, so the shaking never drifts.
		float dx = Random.Range(-_shakeAmount.x, _shakeAmount.x);
		float dy = Random.Range(-_shakeAmount.y, _shakeAmount.y);
		
		for (int i = 0; i < _targetObjects.Count; ++i) {
			if(_targetObjects[i] == null) continue;
			Vector3 initialPosition = _initialPositions[_targetObjects[i]];
			
			initialPosition.x += dx;
			initialPosition.y += dy;
			
			_targetObjects[i].transform.localPosition = initialPosition;
		}
	}

	virtual protected void _PlaceAtInitialPositions() {
		for (int i = 0; i < _targetObjects.Count; ++i) {
			if(_targetObjects[i] != null) {
				Vector3 initialPosition = _initialPositions[_targetObjects[i]];
				_targetObjects[i].transform.localPosition = initialPosition;
			}
		}
	}
	#endregion
}
