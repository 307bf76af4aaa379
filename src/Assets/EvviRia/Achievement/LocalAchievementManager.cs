/*
 * Keeps a list of achievements whose progress lives in VarManager variables named
 * ACHIEVEMENT_<id>_PROGRESS, which are registered with SaveDataManager so they are saved.
 * AddAchievement registers the progress variable and every variable-based objective target.
 * ReportProgress stores a percent as a 0 to 1 fraction. When save data finishes loading, the
 * stored fractions are copied back onto each Achievement, and those at 1 or more are marked
 * completed. Initialize must run before AddAchievement, because it creates the list.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;

public class LocalAchievementManager : MonoBehaviour, IAchievementManager {
	
	private List<Achievement> _achievements;
	private bool _initialized;

	public void Initialize() {
		if (_initialized) {
			return;
		}

		DontDestroyOnLoad(this);
		_achievements = new List<Achievement>();

		// If save data loaded before this subscribes, apply it now; otherwise the LoadCompleted
		// event applies it later.
		if (Singleton<SaveDataManager>.Instance.hasLoaded) {
			_HandleSaveDataLoadCompleted();
		}
		// Every later load copies stored progress onto the achievements added by then.
		Singleton<SaveDataManager>.Instance.LoadCompleted += _HandleSaveDataLoadCompleted;
		_initialized = true;
	}

	void OnDestroy() {
		if (Singleton<SaveDataManager>.exists) {
			Singleton<SaveDataManager>.Instance.LoadCompleted -= _HandleSaveDataLoadCompleted;
		}
	}

	public void ReportProgress(string achievementId, double percentCompleted) {
		string achievementProgressVarName = "ACHIEVEMENT_" + achievementId + "_PROGRESS";
		// The percent is scaled to a fraction, so 75 is stored as 0.75.
		Singleton<VarManager>.Instance.SetVar<float>(achievementProgressVarName, ((float)percentCompleted)/100f);
	}

	/**
	*	Currently returns an empty array.
	*/
	public void LoadAchievements(Action<IAchievement[]> callback) {
		callback(new IAchievement[0]);
	}

	public void AddAchievement(Achievement achievement) {
		// An achievement already in the list by List.Contains equality is ignored, so its
		// variables are registered only once.
		if (!_achievements.Contains(achievement)) {
			_achievements.Add(achievement);
			string achievementProgressVar = "ACHIEVEMENT_" + achievement.id + "_PROGRESS";
			// The progress variable starts at 0 until save data or ReportProgress changes it.
			Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>(achievementProgressVar, (float)0));
			Singleton<SaveDataManager>.Instance.RegisterVar(achievementProgressVar);

			// Only ObjectiveVarTarget targets name a variable to save; other target types are
			// skipped.
			foreach (ObjectiveTarget target in achievement.targets) {
				if (target is ObjectiveVarTarget) {
					Singleton<SaveDataManager>.Instance.RegisterVar((target as ObjectiveVarTarget).varName);
				}
			}
		}
	}

	/**
	*	Resets the local achievements.
	*/
	public void ResetAchievements() {
		// Resets the progress variable and each variable target of every added achievement through
		// VarManager.
		foreach (Achievement a in _achievements) {
			string achievementProgressVar = "ACHIEVEMENT_" + a.id + "_PROGRESS";
			Singleton<VarManager>.Instance.ResetVar(achievementProgressVar);

			foreach (ObjectiveTarget target in a.targets) {
				if (target is ObjectiveVarTarget) {
					Singleton<VarManager>.Instance.ResetVar((target as ObjectiveVarTarget).varName);
				}
			}
		}
	}

	private void _HandleSaveDataLoadCompleted() {
		foreach (Achievement a in _achievements) {
			string achievementProgressVar = "ACHIEVEMENT_" + a.id + "_PROGRESS";
			float progress = Singleton<VarManager>.Instance.GetVar<float>(achievementProgressVar);
			a.progress = progress;

			// A fraction of 1 or more marks completion; a lower value leaves isCompleted as it was
			// and never clears it.
			if (a.progress >= 1) {
				a.isCompleted = true;
			}
		}
	}
}
