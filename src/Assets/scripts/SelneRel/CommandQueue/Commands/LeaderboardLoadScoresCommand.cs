/*
 * Loads scores through Unity's Social API in two asynchronous steps: the leaderboard's LoadScores,
 * then Social.LoadUsers for the distinct user ids in that result, whose profiles supply display
 * names. Each profile is paired with its first matching score to build a ScoreData. The caller's
 * callback receives the array, and the command completes with the leaderboard.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;

public class LeaderboardLoadScoresCommand : AbstractCommand
{
	private ILeaderboard _leaderboard;
	private Action<ScoreData[]> _scoresCallback;
	public LeaderboardLoadScoresCommand(ILeaderboard leaderboardIn, Action<ScoreData[]> scoresCallbackIn, 
	                             CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) 
		: base(resultCallbackIn, errorCallbackIn)
	{
		_leaderboard = leaderboardIn;
		_scoresCallback = scoresCallbackIn;
	}
	
	public override void Execute()
	{
		_leaderboard.LoadScores(_HandleResult);
	}

	private void _HandleResult(bool success)
	{
		if (success)
		{
			// Duplicate ids are skipped, so ids [a, b, a] request profiles for [a, b] only.
			List<string> userIds = new List<string>();
			foreach(IScore score in _leaderboard.scores)
			{
				if (!userIds.Contains(score.userID))
				{
					userIds.Add(score.userID);
				}
			}

			Social.LoadUsers(userIds.ToArray(), _HandleUsersLoaded);

		}
		else
		{
			_CommandDone(FAILED, _leaderboard);
		}
	}

	private void _HandleUsersLoaded (IUserProfile[] userProfiles)
	{
		List<ScoreData> scorePair = new List<ScoreData>();
		// Output follows the order of the returned profiles. A score whose user has no returned
		// profile is left out.
		foreach(IUserProfile userProfile in userProfiles)
		{
			foreach(IScore score in _leaderboard.scores)
			{
				if (userProfile.id == score.userID)
				{
					ScoreData result = new ScoreData();
					result.userName = userProfile.userName;
					result.userId = userProfile.id;
					result.formattedScore = score.formattedValue;
					result.score = Convert.ToInt32(score.value);
					scorePair.Add(result);
					break;
				}
			}
		}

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
}
