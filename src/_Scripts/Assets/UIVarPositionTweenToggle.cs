/*
 * Moves this object between two local positions by a variable: 1 targets varTruePosition, anything
 * else varFalsePosition, each with its own duration.
 */
using UnityEngine;
using System.Collections;

public class UIVarPositionTweenToggle : UIVarOutput {
	public Vector3 varTruePosition;
	public Vector3 varFalsePosition;
	public float tweenToTrueDuration = 1f;
	public float tweenToFalseDuration = 1f;
	
	protected override void _SetValue (float val)
	{
		Vector3 toPos;
		float duration;
		
		if(val==1)
		{
			toPos = varTruePosition;
			duration = tweenToTrueDuration;
		}
		else
		{
			toPos = varFalsePosition;
			duration = tweenToFalseDuration;
		}
		
		// Nothing happens when already at the target, and a zero duration snaps instantly instead
		// of tweening.
		if(toPos != transform.localPosition)
		{
			if(duration == 0f)
			{
				transform.localPosition = toPos;
			}
			else
			{
				Hashtable tweenArgs = new Hashtable();
				
				tweenArgs.Add("islocal", true);
				tweenArgs.Add("time", duration);
				tweenArgs.Add("position", toPos);
				// The move runs in unscaled time, so it still proceeds while Time.timeScale is 0.
				tweenArgs.Add("ignoretimescale", true);
				
				iTween.MoveTo(gameObject, tweenArgs);
			}
		}
	}
}
