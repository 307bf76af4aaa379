/*
 * Reports a score through Social.ReportScore. On both outcomes it completes with a
 * LeaderboardScore built from the stored score and leaderboard id, so result and error callbacks
 * can both tell which submission they concern.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;

public class ReportScoreCommand : AbstractCommand
{
	private long _score;
	private string _leaderboardId;
	
	public ReportScoreCommand(long scoreIn, string leaderboardIdIn, CommandCallback resultCallbackIn = null, 
	                             CommandCallback errorCallbackIn = null) 
		: base(resultCallbackIn, errorCallbackIn)
	{
		_score = scoreIn;
		_leaderboardId = leaderboardIdIn;
	}
	
	public override void Execute()
	{
		Social.ReportScore(_score, _leaderboardId, _HandleResult);
	}

	private void _HandleResult(bool success)
	{
		LeaderboardScore result = new LeaderboardScore();
		result.score = _score;
		result.leaderboardId = _leaderboardId;
		if (success)
		{
			_CommandDone(SUCCESS, result);
		}
		else
		{
			_CommandDone(FAILED, result);
		}
	}
}
