/*
 * Makes a house's parent rise by 0.002 units per physics step once the game has started, and Reset
 * puts it back where Init recorded it. The climb stops when a checkpoint is reached and starts
 * again when that checkpoint is solidified.
 */
using UnityEngine;

public class CloudCastle : HouseController {

	Vector3 _myPos;
	Vector3 _startPos;

	float _moveSpeed = 0.002f;
	
	public override void Init()
	{
		_startPos = transform.parent.position;
		_myPos = _startPos;
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.CHECKPOINT_REACHED, _HandleCheckpointReached);
	}
	
	protected override void _Cleanup()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CHECKPOINT_REACHED, _HandleCheckpointReached);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CHECKPOINT_SOLIDIFIED, _HandleCheckpointSolidified);
		}
	}
	
	public override void Reset ()
	{
		transform.parent.position = _startPos;
		_myPos = _startPos;
	}
	
	void FixedUpdate () 
	{
		if(_started == true && _moveSpeed != 0)
		{
			_myPos.y += _moveSpeed;
			transform.parent.position = _myPos;
		}
	}
	
	void _HandleCheckpointReached(BaseEvent evt)
	{
		// The solidified listener is added only here and removes itself, so each reached
		// checkpoint restores the speed exactly once.
		_moveSpeed = 0;
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.CHECKPOINT_SOLIDIFIED, _HandleCheckpointSolidified);
	}
	
	void _HandleCheckpointSolidified(BaseEvent evt)
	{
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CHECKPOINT_SOLIDIFIED, _HandleCheckpointSolidified);
		_moveSpeed = 0.002f;
	}
}
