/*
 * Builds Unity achievement objects synchronously from the Play Games achievement metadata, passes
 * the array to the callback, and completes with SUCCESS within Execute.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GPGLoadAchievementsCommand : AbstractCommand
{
	private Action<IAchievement[]> _callback;
	public GPGLoadAchievementsCommand(Action<IAchievement[]> callbackIn, 
	                                  CommandCallback resultCallbackIn = null, 
	                                  CommandCallback errorCallbackIn = null) 
		: base(resultCallbackIn, errorCallbackIn)
	{
		_callback = callbackIn;
	}
	
	public override void Execute()
	{
		List<GPGAchievementMetadata> achievements = PlayGameServices.getAllAchievementMetadata();
		List<IAchievement> achievementStatuses = new List<IAchievement>();
		foreach(GPGAchievementMetadata metadata in achievements)
		{
			// Progress is a fraction scaled to a percent, so 0.5 gives 50. An achievement counts
			// as completed only when progress equals exactly 1. The timestamp is clamped to zero
			// or more before it is used as DateTime ticks.
			IAchievement achievement = new UnityEngine.SocialPlatforms.Impl.Achievement(
				metadata.achievementId, 
				metadata.progress * 100d,
				metadata.progress == 1d,
				metadata.state == 0,
				new DateTime((long)Mathf.Max(0f, metadata.lastUpdatedTimestamp))
			);
			achievementStatuses.Add(achievement);
		}
		_callback(achievementStatuses.ToArray());
		_CommandDone(SUCCESS);
	}
}
