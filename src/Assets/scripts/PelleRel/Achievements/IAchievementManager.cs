/*
 * An achievements service that reports percent progress per achievement id, loads achievements
 * through a callback, and resets them.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public interface IAchievementManager
{
	Transform transform { get; }

	void Initialize();

	void ReportProgress(string achievementId, double percentCompleted);

	void LoadAchievements(Action<IAchievement[]> callback);

	void AddAchievement(Achievement achievement);

	void ResetAchievements();
}
