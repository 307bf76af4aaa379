/*
 * Speed-up brick event: when the current brick finishes its shake, it sets the DropSpeedSpeedUp
 * var to 3, reports the cast done and adds a trail behaviour to that brick. Stopping or pausing
 * the event sets the var back to 0.
 */
using UnityEngine;

public class SpeedUp : InGameBrickEvent
{
	private tk2dSpriteAnimator _animatedSprite;
	private int _dropSpeedIncrease = 3;


	protected override void _StartEvent()
	{
		base._StartEvent();
	}

	protected override void _StopEvent(bool natural)
	{
		_ResetValues(); 
	}

	private void _ResetValues()
	{
		if(Singleton<VarManager>.exists)
		{
			Singleton<VarManager>.Instance.SetVar<float>("DropSpeedSpeedUp", 0);
		}
	}

	protected override void _SetMaxBricks()
	{
		// Allows level + 1 casts; for example, level 2 gives 3.
		_maxCastCount = level + 1;
	}

	protected override void _PauseEvent ()
	{
		base._PauseEvent ();
		_ResetValues();
	}

	protected override void _HandleBrickShakeDone(bool brickChanged)
	{
		Singleton<VarManager>.Instance.SetVar<float>("DropSpeedSpeedUp", _dropSpeedIncrease);
		_EventCastDone();
		Singleton<BrickManager>.Instance.currentBrick.gameObject.AddComponent<BrickTrailBehaviour>();
	}
}
