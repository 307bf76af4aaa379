/*
 * After the brick shake, enlarges the current brick to twice its size in x and y over 0.8 s after
 * a 0.3 s delay. It sets the brick's mass to 8 and keeps it floating while it grows. The
 * completion callback releases the brick and reports the event's cast as done.
 */
using UnityEngine;
using System.Collections;

public class LargeBrick : InGameBrickEvent {

	private Brick _largeBrick;
	
	private GameObject _explosionObject;

	public LargeBrick() {
	}

	protected override void _StartEvent() {
		base._StartEvent();	
	}
    
	protected override void _StopEvent(bool natural) {
		_StopCameraShake();
		if(_largeBrick != null) {
			iTween.Stop(_largeBrick.gameObject, "ScaleTo");
			
			_largeBrick = null;
		}
	}
	
	private void _StopCameraShake() {	
	}
	
	protected override void _PauseEvent() {
		base._PauseEvent();
		_StopCameraShake();
	}
	
	protected override void _HandleBrickShakeDone(bool brickChanged) {
		// Skipped when there is no brick or when the current brick is already the enlarged one.
		if(Singleton<BrickManager>.Instance.currentBrick != null && Singleton<BrickManager>.Instance.currentBrick != _largeBrick) {
			enlargeBrick();
			Singleton<EventManager>.Instance.DispatchEvent(new ShakeEvent(ShakeEvent.START_LARGE_BRICK_SHAKE, null));
		}
	}
	
	public void enlargeBrick() {
		_largeBrick = Singleton<BrickManager>.Instance.currentBrick;
		_largeBrick.gameObject.rigidbody.mass = 8;
		_largeBrick.floating = true;
		_largeBrick.large = true;
		
		Vector3 scale = new Vector3(2, 2, 1);
		Hashtable args = new Hashtable();
		args.Add("scale", scale);
		args.Add("time", 0.8f);
		args.Add("delay", 0.3f);
		args.Add("islocal", true);
		// The callback is sent to this event's own object because _HandleEnlargeComplete is
		// defined on this component.
		args.Add("oncomplete", "_HandleEnlargeComplete");
		args.Add("oncompletetarget", gameObject);
		
		iTween.ScaleTo(_largeBrick.gameObject, args);
	}
	
	private void _HandleEnlargeComplete() {
		_largeBrick.floating = false;
		_EventCastDone();
	}
	
}
