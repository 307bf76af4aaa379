/*
 * Loads leaderboard scores from Play Games for a Unity ILeaderboard description and passes them to
 * a caller callback as ScoreData. Execute fails at once when the player is not signed in.
 * Otherwise it maps the leaderboard's user and time scopes onto the plugin's scopes and subscribes
 * to GPGManager's load events. The success handler converts each GPGScore, calls the callback,
 * then completes with the leaderboard; both handlers unhook both events first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

public class GPGLeaderboardLoadScoresCommand : AbstractCommand
{
	private ILeaderboard _leaderboard;
	private Action<ScoreData[]> _scoresCallback;

	public GPGLeaderboardLoadScoresCommand(ILeaderboard leaderboardIn, Action<ScoreData[]> scoresCallbackIn, 
	                                       CommandCallback resultCallbackIn = null, 
	                                       CommandCallback errorCallbackIn = null) 
	: base(resultCallbackIn, errorCallbackIn)
	{
		_leaderboard = leaderboardIn;
		_scoresCallback = scoresCallbackIn;
	}
	
	public override void Execute()
	{
		//If we're not signed in don't try and do anything.
		if (!PlayGameServices.isSignedIn())
		{
			Debug.Log("Not signed in. Failing command");
			// Completing here happens before any subscription, so this early path leaves no event
			// handler attached.
			_CommandDone(FAILED, _leaderboard);
			return;
		}
		GPGManager.loadScoresSucceededEvent += _HandleloadScoresSucceededEvent;
		GPGManager.loadScoresFailedEvent += _HandleloadScoresFailedEvent;
		// Any time scope other than Today or Week, including AllTime, stays at AllTime. Only
		// FriendsOnly turns on the friends filter.
		GPGLeaderboardTimeScope timeScope = GPGLeaderboardTimeScope.AllTime;
		bool friendsOnly = _leaderboard.userScope == UserScope.FriendsOnly;
		if (_leaderboard.timeScope == TimeScope.Today)
		{
			timeScope = GPGLeaderboardTimeScope.Today;
		}
		if (_leaderboard.timeScope == TimeScope.Week)
		{
			timeScope = GPGLeaderboardTimeScope.ThisWeek;
		}

		PlayGameServices.loadScoresForLeaderboard(_leaderboard.id, timeScope, friendsOnly, false);
	}

	private void _HandleloadScoresSucceededEvent (List<GPGScore> scores)
	{
		GPGManager.loadScoresSucceededEvent -= _HandleloadScoresSucceededEvent;
		GPGManager.loadScoresFailedEvent -= _HandleloadScoresFailedEvent;
		
		List<ScoreData> scorePair = new List<ScoreData>();
		foreach (GPGScore gpgScore in scores)
		{
			ScoreData score = new ScoreData();
			score.userName = gpgScore.displayName;
			score.userId = gpgScore.playerId;
			score.formattedScore = gpgScore.formattedScore;
			score.score = Convert.ToInt32(gpgScore.value);
			scorePair.Add(score);
		}

		// The callback runs inside try/catch, so an exception thrown by the caller is logged and
		// the command still completes with SUCCESS.
		try
		{
			_scoresCallback(scorePair.ToArray());
		}
		catch(Exception e)
		{
			Debug.LogWarning("Couldn't call scores loaded callback: " + e.Message);
		}

		_CommandDone(SUCCESS, _leaderboard);
	}

	private void _HandleloadScoresFailedEvent (string leaderboardID, string error)
	{
		Debug.LogError("Scores failed to load: " + error);
		GPGManager.loadScoresSucceededEvent -= _HandleloadScoresSucceededEvent;
		GPGManager.loadScoresFailedEvent -= _HandleloadScoresFailedEvent;
		_CommandDone(FAILED, _leaderboard);
	}
}
