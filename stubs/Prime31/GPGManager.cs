// Stand-in for Prime31's GPGManager (Play Game Services): its events, raised on the next frame as the plug-in's answers from Java are.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GPGManager : MonoBehaviour {
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;
	public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
	public static event Action<string, string> submitScoreFailedEvent;
	public static event Action<string, bool> unlockAchievementSucceededEvent;
	public static event Action<string, string> unlockAchievementFailedEvent;

	static GPGManager() {
		Engine.Resetting += _Reset;
	}

	internal static void AnswerAuthentication(string playerId) {
		Engine.NextFrame(delegate {
			if(authenticationSucceededEvent != null) {
				authenticationSucceededEvent(playerId);
			}
		});
	}

	internal static void AnswerAuthenticationFailed(string error) {
		Engine.NextFrame(delegate {
			if(authenticationFailedEvent != null) {
				authenticationFailedEvent(error);
			}
		});
	}

	/// <summary>scores null: the load failed with error.</summary>
	internal static void AnswerLoadScores(string leaderboardId, List<GPGScore> scores, string error) {
		Engine.NextFrame(delegate {
			if(scores != null && loadScoresSucceededEvent != null) {
				loadScoresSucceededEvent(scores);
			}
			if(scores == null && loadScoresFailedEvent != null) {
				loadScoresFailedEvent(leaderboardId, error);
			}
		});
	}

	/// <summary>error null: the score was submitted.</summary>
	internal static void AnswerSubmitScore(string leaderboardId, string error) {
		Engine.NextFrame(delegate {
			if(error == null && submitScoreSucceededEvent != null) {
				// This stub hands the success event an empty dictionary, where the plug-in passes
				// the result data for the submission.
				submitScoreSucceededEvent(leaderboardId, new Dictionary<string, object>());
			}
			if(error != null && submitScoreFailedEvent != null) {
				submitScoreFailedEvent(leaderboardId, error);
			}
		});
	}

	/// <summary>error null: the achievement is unlocked.</summary>
	internal static void AnswerUnlockAchievement(string achievementId, bool firstTime, string error) {
		Engine.NextFrame(delegate {
			if(error == null && unlockAchievementSucceededEvent != null) {
				unlockAchievementSucceededEvent(achievementId, firstTime);
			}
			if(error != null && unlockAchievementFailedEvent != null) {
				unlockAchievementFailedEvent(achievementId, error);
			}
		});
	}

	/// <summary>
	/// Drops every subscriber when Engine.Resetting fires; the plug-in's static events keep their
	/// subscribers for the whole run.
	/// </summary>
	private static void _Reset() {
		authenticationSucceededEvent = null;
		authenticationFailedEvent = null;
		loadScoresSucceededEvent = null;
		loadScoresFailedEvent = null;
		submitScoreSucceededEvent = null;
		submitScoreFailedEvent = null;
		unlockAchievementSucceededEvent = null;
		unlockAchievementFailedEvent = null;
	}
}
