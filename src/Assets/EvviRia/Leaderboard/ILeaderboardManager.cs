/*
 * Declares a leaderboard service. It can be initialized, registers leaderboards by id, reports
 * long scores, loads ScoreData[] through a callback and shows a leaderboard.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public interface ILeaderboardManager {
	ILocalUser currentUser { get; }
	Transform transform { get; }

	void Initialize();

	void RegisterLeaderboard(string leaderboardId);

	int GetLastSynchedScore(string leaderboardId);

	void ReportScore(string leaderboardId, long score);

	void LoadScores(string leaderboardId, Action<ScoreData[]> callback, UserScope userScope, TimeScope timeScope);

	void ShowLeaderboard(string leaderboardId);
}
