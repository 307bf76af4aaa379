/*
 * Forwards Social.LoadAchievements results straight to the caller's callback, then completes with
 * SUCCESS. The platform callback gives no failure flag, so this command never reports FAILED.
 */
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;

public class LoadAchievementsCommand : AbstractCommand
{
	private Action<IAchievement[]> _callback;
	public LoadAchievementsCommand(Action<IAchievement[]> callbackIn, CommandCallback resultCallbackIn = null, 
	                               CommandCallback errorCallbackIn = null) 
		: base(resultCallbackIn, errorCallbackIn)
	{
		_callback = callbackIn;
	}
	
	public override void Execute()
	{
		Social.LoadAchievements(_HandleResult);
	}

	private void _HandleResult(IAchievement[] achievements)
	{
		_callback(achievements);
		_CommandDone(SUCCESS);
	}
}
