/*
 * After the brick shake, makes the current brick fade and blink while it falls. UpdateEvent sets
 * its alpha from the squared share of 10 units fallen since the shake, and toggles visibility each
 * time the fall passes a trigger distance. Pausing or stopping restores full alpha and forgets the
 * brick.
 */
using UnityEngine;

public class InvisibleBrick : InGameBrickEvent {
	
	private enum State {
		DEFAULT,
		ACTIVE
	}
	
	private Brick _brick;
	
	private float blinkRateStart = 1.0f;
	private float blinkRateIncreaseFactor = 0.85f;
	private float blinkRateMin = 0.15f;
	private float invisibleBlinkRate = 0.15f;
	
	private float _blinkRate;
	private float _startY;
	private float _totalDistance = 10;
	/// <summary>
	/// Fall distance at which the next visibility toggle happens; it starts at blinkRateStart.
	/// </summary>
	private float _blinkTriggerDistance;
	
	private State _currentState;
	private bool _blinkVisible = true;
	
	public InvisibleBrick() {
	}
	
	protected override void _StopEvent(bool natural) {
		_currentState = State.DEFAULT;
		
		_ResetValues();
	}
	
	private void _ResetValues() {
		if(_brick) {
			_SetAlpha(1);
		}
		
		_brick = null;
		_blinkVisible = true;
	}
	
	protected override void _PauseEvent() {
		base._PauseEvent();
		_ResetValues();
	}
	
	protected override void UpdateEvent() {
		if(!_started) return;
		if(_currentState == State.DEFAULT) return;
		
		if(_currentState == State.ACTIVE) {
			if(_brick) {
				float distance = _startY - _brick.transform.position.y;

				// Example: falling 5 of 10 units gives 1 − 0.25 = 0.75. The Min caps alpha at 1 if
				// the brick rises above its start.
				float alphaDiff = Mathf.Min(1f, 1 - Mathf.Pow(distance / _totalDistance, 2));
		
				if(distance >= _blinkTriggerDistance) {
					_blinkVisible = !_blinkVisible;
					// Visible phases last _blinkRate, which shrinks by the factor 0.85 but never
					// goes below 0.15. Invisible phases always last 0.15.
					_blinkRate = Mathf.Max(blinkRateMin, _blinkRate * blinkRateIncreaseFactor);
					
					if(_blinkVisible) {
						_blinkTriggerDistance += _blinkRate;
					}
					else {
						_blinkTriggerDistance += invisibleBlinkRate;
					}
				}
				
				if(!_blinkVisible) {
					TK2dUtil.ChangeAlphaColor(_brick.gameObject, 0);
				}
				else {
					TK2dUtil.ChangeAlphaColor(_brick.gameObject, alphaDiff);
				}
			}
			
			return;
		}
	}
	
	protected override void _PrepareExecuteSpell(bool brickChanged) {
		// Only a regular cast restores the previous brick's alpha before taking the current brick.
		if(!brickChanged) {
			_ResetValues();
		}
		
		_brick = Singleton<BrickManager>.Instance.currentBrick;
		
		base._PrepareExecuteSpell(brickChanged);
	}
	
	/// <summary>
	/// With a brick present, blinking starts from its current Y. The cast is always reported as
	/// done, even when there is no brick.
	/// </summary>
	protected override void _HandleBrickShakeDone(bool brickChanged) {
		if(_brick != null) {
			_SetAlpha(1);
			
			_currentState = State.ACTIVE;
			_brick.floating = false;
			
			_startY = _brick.transform.position.y;
			
			_blinkTriggerDistance = blinkRateStart;
		}
		
		this._EventCastDone();
	}
	
	private void _SetAlpha(float val) {
		TK2dUtil.ChangeAlphaColor(_brick.gameObject, val);
	}
}
