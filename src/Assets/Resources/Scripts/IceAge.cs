/*
 * Brick event that freezes the current brick. When a brick shake finishes, the brick is switched
 * to ICE, plays its frozen clip, stops floating, gets a POOF effect and reports a finished cast.
 * Pausing and resuming the event stop and start the snow particles.
 */
using UnityEngine;

public class IceAge : InGameBrickEvent
{
	int i;
	protected override void _StartEvent()
	{
		base._StartEvent();
	}
	protected override void _SetMaxBricks()
	{
		// For example, level 2 allows 3 casts.
		_maxCastCount = level+1;
	}

	
	protected override void _PauseEvent()
	{
		base._PauseEvent();
		
		Singleton<EventManager>.Instance.DispatchEvent(new ParticleEvent(ParticleEvent.SNOW_STOP));
	}
	
	
	protected override void _ResumeEvent()
	{
		base._ResumeEvent();
		
		Singleton<EventManager>.Instance.DispatchEvent(new ParticleEvent(ParticleEvent.SNOW_START));
	}
	
	/// <summary>
	/// An early stop turns the current brick back to NORMAL and holds frame 2 of its hit clip; the
	/// snow stops only if EventManager still exists.
	/// </summary>
	protected override void _StopEvent(bool natural)
	{
		i = 0;
		// Unfreeze current brick if this was not a natural end.
		if (!natural && Singleton<BrickManager>.Instance.currentBrick)
		{
			Brick brick = Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>();
			brick.ChangeState("NORMAL");
			tk2dSpriteAnimator spriteAnimator  = brick.GetComponent<tk2dSpriteAnimator>();
			tk2dSpriteAnimationClip clip =spriteAnimator.GetClipByName("hit");
			spriteAnimator.Play(clip);
			spriteAnimator.SetFrame(2);
			spriteAnimator.Stop();
		}

		if( Singleton<EventManager>.exists )
			Singleton<EventManager>.Instance.DispatchEvent(new ParticleEvent(ParticleEvent.SNOW_STOP));
	}

	/// <summary>
	/// The counter goes up only when the caller says the brick changed; the freeze and the finished
	/// cast happen either way.
	/// </summary>
	void FreezeBrick (Brick brick, bool increaseCounter)
	{
		if(increaseCounter)
			i++;
		brick.ChangeState("ICE");
		tk2dSpriteAnimator spriteAnimator  = brick.gameObject.GetComponent<tk2dSpriteAnimator>();
		if(spriteAnimator != null)
		{
			tk2dSpriteAnimationClip clip =spriteAnimator.GetClipByName("hitFrozen");
			spriteAnimator.Play(clip);
		}
		brick.floating = false;
		
		_EventCastDone();
	}

	protected override void _HandleBrickShakeDone(bool brickChanged)
	{
		// Create particle effect at brick's position     
		if ( Singleton<BrickManager>.Instance.currentBrick )
		{
			FreezeBrick(Singleton<BrickManager>.Instance.currentBrick, brickChanged);
            Singleton<ResourceManager>.Instance.InstantiateByName(	"POOF", Singleton<BrickManager>.Instance.currentBrick.transform.position, null);

		}
	}
}
