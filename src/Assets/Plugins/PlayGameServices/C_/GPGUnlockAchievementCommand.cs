/*
 * Unlocks one Play Games achievement as a command. It subscribes to GPGManager's unlock events
 * before the call and finishes only on the event whose id matches its own.
 */
using UnityEngine;

public class GPGUnlockAchievementCommand : AbstractCommand
{
	private string _achievementId;
	
	public GPGUnlockAchievementCommand(string achievementIdIn, CommandCallback resultCallbackIn = null, 
	                                   CommandCallback errorCallbackIn = null) 
		: base(resultCallbackIn, errorCallbackIn)
	{
		_achievementId = achievementIdIn;
	}
	
	public override void Execute()
	{
		Debug.Log("Executing GPGUnlockAchievementCommand(" + _achievementId + ")");
		GPGManager.unlockAchievementSucceededEvent += _HandleAchievementSucces;
		GPGManager.unlockAchievementFailedEvent += _HandleAchievementFailed;
		PlayGameServices.unlockAchievement(_achievementId, true);
	}

	/// <summary>
	/// Detaches both handlers. It is called before _CommandDone so a finished command no longer
	/// receives unlock events.
	/// </summary>
	private void _CleanUpListeners()
	{
		GPGManager.unlockAchievementSucceededEvent -= _HandleAchievementSucces;
		GPGManager.unlockAchievementFailedEvent -= _HandleAchievementFailed;
	}
	
	private void _HandleAchievementSucces (string achievementId, bool firstTime)
	{
		// Events for other achievement ids are ignored and leave this command waiting. On success,
		// firstTime is passed as the result.
		if (achievementId == _achievementId)
		{
			Debug.Log(" GPGUnlockAchievementCommand [" + achievementId + "] success!");
			_CleanUpListeners();
			_CommandDone(SUCCESS, firstTime);
		}
	}
	
	private void _HandleAchievementFailed (string achievementId, string error)
	{
		if (achievementId == _achievementId)
		{
			Debug.Log(" GPGUnlockAchievementCommand [" + achievementId + "] failed! - " + error);
			_CleanUpListeners();
			_CommandDone(FAILED, error);
		}
	}
}
