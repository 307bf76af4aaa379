/*
 * Holds the current falling brick still while the enemy casts, and when the brick has not changed,
 * shakes it before handing off to subclasses through _HandleBrickShakeDone. _ExecuteSpell reuses
 * or adds a BrickShakeBehaviour and subscribes to its stop. _OnStopShake then releases the brick,
 * removes the shake component, runs the hook with the stored flag and dispatches
 * START_BRICK_EFFECT.
 */
using UnityEngine;

public class InGameBrickEvent : InGameEvent  {
    
	private bool __brickChanged;
	
	public InGameBrickEvent() {
	}

	protected override void _PrepareExecuteSpell(bool brickChanged)
	{
		if(Singleton<BrickManager>.Instance.currentBrick != null) {
			Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>().floating = true;
		}
	}
	
	protected override void _ExecuteSpell(bool brickChanged) {
		// Stored here because _OnStopShake runs later from the shake's event and must pass the
		// same flag to the hook.
		__brickChanged = brickChanged;
		if(!brickChanged && Singleton<BrickManager>.Instance.currentBrick != null) {
			Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>().floating = true;
			
			BrickShakeBehaviour shake = Singleton<BrickManager>.Instance.currentBrick.GetComponent<BrickShakeBehaviour>();
			if(shake == null)
				shake = Singleton<BrickManager>.Instance.currentBrick.gameObject.AddComponent<BrickShakeBehaviour>();
			
			shake.OnStopShake += _OnStopShake;
			shake.StartShake(0.1f, 0.1f, 0.85f);
		}
		else {
			// Reached both when the brick changed and when there is no current brick; in either
			// case no shake runs and the hook receives true.
			_HandleBrickShakeDone(true);
		}
	}
	
	private void _OnStopShake(BrickShakeBehaviour shake) {
		shake.OnStopShake -= _OnStopShake;
		
		Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>().floating = false;
		Destroy(shake);
		this._HandleBrickShakeDone(__brickChanged);
		
		Singleton<EventManager>.Instance.DispatchEvent(new EnemyEvent(EnemyEvent.START_BRICK_EFFECT, null));
	}
	
	protected virtual void _HandleBrickShakeDone(bool brickChanged) {}
}
