// Stand-in for Prime31's PlayGameServices (Android): a local player signed in by authenticate (unless the sign-in is refused), scores and achievements kept here, no network.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices {
	public const string PLAYER_ID = "local-player";
	public const string NOT_SIGNED_IN = "not signed in";
	public const string SIGN_IN_CANCELLED = "SIGN_IN_CANCELLED";

	/// <summary>Every score submitted while signed in, in order: leaderboard id and score.</summary>
	public static List<KeyValuePair<string, long>> submittedScores = new List<KeyValuePair<string, long>>();
	/// <summary>Every achievement unlocked while signed in, in order.</summary>
	public static List<string> unlockedAchievements = new List<string>();

	/// <summary>The player turns the sign-in down: authenticate fails and nobody is signed in.</summary>
	public static bool signInRefused;

	private static bool _signedIn;

	static PlayGameServices() {
		Engine.Resetting += _Reset;
	}

	public static void authenticate() {
		if(signInRefused) {
			GPGManager.AnswerAuthenticationFailed(SIGN_IN_CANCELLED);
			return;
		}
		_signedIn = true;
		GPGManager.AnswerAuthentication(PLAYER_ID);
	}

	public static bool isSignedIn() {
		return _signedIn;
	}

	public static GPGPlayerInfo getLocalPlayerInfo() {
		if(!_signedIn) {
			return null;
		}
		GPGPlayerInfo info = new GPGPlayerInfo();
		info.playerId = PLAYER_ID;
		info.name = "Player";
		return info;
	}

	public static void submitScore(string leaderboardId, long score) {
		if(_signedIn) {
			submittedScores.Add(new KeyValuePair<string, long>(leaderboardId, score));
		}
		GPGManager.AnswerSubmitScore(leaderboardId, _signedIn ? null : NOT_SIGNED_IN);
	}

	/// <summary>Answers the local player's best submitted score on that leaderboard, whatever the scope.</summary>
	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow) {
		if(!_signedIn) {
			GPGManager.AnswerLoadScores(leaderboardId, null, NOT_SIGNED_IN);
			return;
		}
		List<GPGScore> scores = new List<GPGScore>();
		foreach(KeyValuePair<string, long> submitted in submittedScores) {
			if(submitted.Key != leaderboardId) {
				continue;
			}
			if(scores.Count == 0) {
				GPGScore score = new GPGScore();
				score.playerId = PLAYER_ID;
				score.displayName = getLocalPlayerInfo().name;
				scores.Add(score);
			}
			if(scores[0].formattedScore == null || submitted.Value > scores[0].value) {
				scores[0].value = submitted.Value;
				scores[0].formattedScore = submitted.Value.ToString();
			}
		}
		Debug.Log("PlayGameServices: scores of " + leaderboardId + ": " + (scores.Count > 0 ? scores[0].displayName + " " + scores[0].formattedScore : "none"));
		GPGManager.AnswerLoadScores(leaderboardId, scores, null);
	}

	/// <summary>The native leaderboard screen: nothing to show here.</summary>
	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope) {
	}

	public static void showLeaderboards() {
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) {
		bool firstTime = _signedIn && !unlockedAchievements.Contains(achievementId);
		if(firstTime) {
			unlockedAchievements.Add(achievementId);
		}
		GPGManager.AnswerUnlockAchievement(achievementId, firstTime, _signedIn ? null : NOT_SIGNED_IN);
	}

	/// <summary>The unlocked achievements (the service knows no others here).</summary>
	public static List<GPGAchievementMetadata> getAllAchievementMetadata() {
		List<GPGAchievementMetadata> all = new List<GPGAchievementMetadata>();
		if(!_signedIn) {
			return all;
		}
		foreach(string id in unlockedAchievements) {
			GPGAchievementMetadata metadata = new GPGAchievementMetadata();
			metadata.achievementId = id;
			metadata.progress = 1f;
			metadata.state = 0;
			all.Add(metadata);
		}
		return all;
	}

	private static void _Reset() {
		_signedIn = false;
		signInRefused = false;
		submittedScores.Clear();
		unlockedAchievements.Clear();
	}
}
