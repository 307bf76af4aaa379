/*
 * Tiny-brick event: while it runs, the shared brick move step is halved. Each time the current
 * brick finishes its shake, it shrinks to half size with half its mass and floats until the
 * 0.8-second shrink ends, and then the cast is reported done. Pausing or stopping the event
 * restores the move step.
 */
using System.Collections;
using UnityEngine;

public class TinyBricks : InGameBrickEvent
{
	private Brick _tinyBrick;
	private float scale = 0.5f;
	private bool _scaled;
	public int brickCount = 6;

	protected override void _StopEvent(bool natural) 
	{
		if(_tinyBrick != null)
		{
			// Stopping the ScaleTo tween here means its oncomplete callback,
			// _HandleShrinkComplete, does not run for this brick.
			iTween.Stop(_tinyBrick.gameObject, "ScaleTo");
			_tinyBrick = null;
		}

		_SetNormalMoveScale();
	}

	protected override void _SetMaxBricks()
	{
		_maxCastCount = level + 2;
	}

	protected override void _PauseEvent ()
	{
		base._PauseEvent ();
		_SetNormalMoveScale ();
	}

	private void _SetTinyMoveScale()
	{
		// _scaled keeps the multiply and the divide in pairs, so a step of 1 goes to 0.5 and back
		// to 1, even after repeated resumes or pauses, and never compounds to 0.25.
		if(!_scaled)
		{
			if(Singleton<SettingsManager>.exists)
				Singleton<SettingsManager>.Instance.brickMoveStep *= scale;
			_scaled = true;
		}
	}

	private void _SetNormalMoveScale()
	{
		if(_scaled)
		{
			if(Singleton<SettingsManager>.exists)
				Singleton<SettingsManager>.Instance.brickMoveStep /= scale;
			_scaled = false;
		}
	}

	protected override void _ResumeEvent ()
	{
		base._ResumeEvent ();
		_SetTinyMoveScale ();
	}

	protected override void _HandleBrickShakeDone(bool brickChanged)
	{
		if (_scaled && Singleton<BrickManager>.Instance.currentBrick != null)
		{
			ShrinkBrick (Singleton<BrickManager>.Instance.currentBrick, brickChanged);
		}
	}
	
	private void ShrinkBrick(Brick brick, bool increaseBrickCount = true)
	{
		_tinyBrick = brick;
		_tinyBrick.gameObject.rigidbody.mass *= scale;
		_tinyBrick.floating = true;
		_tinyBrick.tiny = true;
		
		Vector3 targetScale = new Vector3(scale, scale, 1);
		Hashtable iTweenParams = new Hashtable();
		iTweenParams.Add("scale", targetScale);
		iTweenParams.Add("time", 0.8f);
		iTweenParams.Add("islocal", true);
		iTweenParams.Add("oncomplete", "_HandleShrinkComplete");
		iTweenParams.Add("oncompletetarget", this.gameObject);
		iTween.ScaleTo(_tinyBrick.gameObject, iTweenParams);	
	}

	private void _HandleShrinkComplete()
	{
		_tinyBrick.floating = false;
		_EventCastDone();
	}
}
