/*
 * Submits a score to a Play Games leaderboard and waits for GPGManager's submit events. Either
 * outcome unhooks both handlers and completes, SUCCESS or FAILED, with a LeaderboardScore holding
 * the command's own score and leaderboard id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GPGReportScoreCommand : AbstractCommand
{
	private long _score;
	private string _leaderboardId;
	
	public GPGReportScoreCommand(long scoreIn, string leaderboardIdIn, CommandCallback resultCallbackIn = null, 
	                             CommandCallback errorCallbackIn = null) 
		: base(resultCallbackIn, errorCallbackIn)
	{
		_score = scoreIn;
		_leaderboardId = leaderboardIdIn;
	}
	
	public override void Execute()
	{
		PlayGameServices.submitScore(_leaderboardId, _score);
		GPGManager.submitScoreSucceededEvent += _HandlesubmitScoreSucceededEvent;
		GPGManager.submitScoreFailedEvent += _HandlesubmitScoreFailedEvent;
	}

	/// <summary>
	/// The event's leaderboardID and score properties are not inspected, so the first submit result
	/// raised after subscribing finishes this command, whichever leaderboard it belongs to.
	/// </summary>
	private void _HandlesubmitScoreSucceededEvent (string leaderboardID, Dictionary<string,object> gpgScoreProperties)
	{
		Debug.Log("Score reported for leaderboard [" + _leaderboardId + "]: " + _score + "m");
		GPGManager.submitScoreSucceededEvent -= _HandlesubmitScoreSucceededEvent;
		GPGManager.submitScoreFailedEvent -= _HandlesubmitScoreFailedEvent;
		// The result is built from the stored fields, not from the event, so the callback receives
		// exactly what was submitted.
		LeaderboardScore result = new LeaderboardScore();
		result.score = _score;
		result.leaderboardId = _leaderboardId;
		_CommandDone(SUCCESS, result);
	}
	
	private void _HandlesubmitScoreFailedEvent (string leaderboardID, string error)
	{
		Debug.Log("Score report failed for leaderboard [" + _leaderboardId + "]: " + _score + "m");
		Debug.Log("Error: " + error);
		GPGManager.submitScoreSucceededEvent -= _HandlesubmitScoreSucceededEvent;
		GPGManager.submitScoreFailedEvent -= _HandlesubmitScoreFailedEvent;
		LeaderboardScore result = new LeaderboardScore();
		result.score = _score;
		result.leaderboardId = _leaderboardId;
		_CommandDone(FAILED, result);
	}
}
