/*
 * Reports an achievement's progress through Social.ReportProgress and completes with SUCCESS or
 * FAILED according to the platform's flag, carrying no result. The value is passed on unchanged,
 * so callers supply a percent, such as 50 for halfway.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;

public class ReportProgressCommand : AbstractCommand
{
	private string _achievementId;
	private double _progress;
	
	public ReportProgressCommand(string achievementIdIn, double progressIn, 
	                             CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) 
		: base(resultCallbackIn, errorCallbackIn)
	{
		_achievementId = achievementIdIn;
		_progress = progressIn;
	}
	
	public override void Execute()
	{
		Social.ReportProgress(_achievementId, _progress, _HandleResult);
	}

	private void _HandleResult(bool success)
	{
		if (success)
		{
			_CommandDone(SUCCESS);
		}
		else
		{
			_CommandDone(FAILED);
		}

	}
}
