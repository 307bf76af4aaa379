using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// 	This implements the IAchievementManager which means that there are AddAchievment functions and will 
/// 	interface with the underlying platform thought the achievementManagerImplementation in order to display achievements to 
/// 	the user using the OS UI.
/// </summary>
public class AchievementManager : Singleton<AchievementManager>, IAchievementManager
{
	/// <summary>
	/// Every platform call is forwarded here. When it is null, Initialize refuses to run and the
	/// other calls only log.
	/// </summary>
	public IAchievementManager achievementManagerImplementation;
	private List<Achievement> _achievements;

	private List<ReportProgressEventStruct> _reportProgressEvents;
	private List<string> _resetEvents;

	private bool _initialized = false;

	public AchievementManager()
	{
	}

	public int totalCount
	{
		get
		{
			return _achievements != null ? _achievements.Count : 0;
		}
	}

	public int completedCount
	{
		get
		{
			if (_achievements == null) return 0;
			int completed = 0;
			foreach(Achievement achievement in _achievements)
			{
				if (achievement.isCompleted)
				{
					completed++;
				}
			}
			return completed;
		}
	}

	/// <summary>
	/// 	This should be called before any other interactions with the AchivementManager occur.
	/// </summary>
	public void Initialize()
	{
		// Returning early here means the lists and the DontDestroyOnLoad call happen only once.
		if (_initialized) return;
		if (achievementManagerImplementation != null)
		{
			achievementManagerImplementation.Initialize();
		}
		else
		{
			Debug.LogError("Tried to initialize with no current AchievementManagerImplementation");
			// Leaves _initialized false, so every other method logs and returns until Initialize
			// succeeds with an implementation set.
			return;
		}
		// Keeps the manager and its event subscriptions alive across scene loads.
		DontDestroyOnLoad(this);
		_achievements = new List<Achievement>();
		_reportProgressEvents = new List<ReportProgressEventStruct>();
		_resetEvents = new List<string>();
		_initialized = true;
	}

	private void OnDestroy()
	{
		// Before Initialize the lists are null and nothing was subscribed, so there is nothing to
		// detach.
		if (!_initialized) return;
		// EventManager may already be gone during shutdown. In that case listeners are not removed
		// through it.
		if (EventManager.exists)
		{
			if (_reportProgressEvents != null)
			{
				foreach(ReportProgressEventStruct report in _reportProgressEvents)
				{
					EventManager.Instance.RemoveEventListener(report.eventName, _HandleReportProgressEvent);
				}
			}
			
			if (_resetEvents != null)
			{
				foreach(string resetEvent in _resetEvents)
				{
					EventManager.Instance.RemoveEventListener(resetEvent, _HandleResetEvent);
				}
			}
		}
		foreach(Achievement achievement in _achievements)
		{
			achievement.Completed -= _HandleAchievementCompleted;
		}
	}
	
	/// <summary>
	/// 	This is used to register an achievement before any operations are done making our AddAchievement.
	/// 	calls useful since we need to know about the achievement in order to report its progress later.
	/// </summary>
	/// <param name="achievementId">Achievement identifier.</param>
	/// <param name="objectiveTargets">The targets that need to hit for the achievement is completed.</param>
	/// <param name="pointsValue">How much is it worth. (useful in online platform).</param>
	/// <param name="hidden">If set to <c>true</c> hidden.</param>
	/// <param name="achievableMoreThanOnce">
	/// 	If set to <c>true</c> it can give its progress again after it was completed even 
	/// 	on another play through.
	/// </param>
	public void RegisterAchievement(string achievementId, ObjectiveTarget[] objectiveTargets, 
	                                int pointsValue = 1, bool hidden = false, bool achievableMoreThanOnce = false)
	{
		if (!_initialized)
		{
			Debug.LogError("Tried to register achievement without initializing AchievementManager!");
			return;
		}
		// Each target is added in array order. An empty array gives an achievement with no
		// targets.
		Achievement achievement = new Achievement(achievementId, pointsValue, hidden, achievableMoreThanOnce);
		
		foreach(ObjectiveTarget objectiveTarget in objectiveTargets)
		{
			achievement.AddTarget(objectiveTarget);
		}

		AddAchievement(achievement);
	}

	/// <summary>
	/// 		Some achievements can only be completed by simple events so to get that progress its nice to register 
	/// 		those events before and AddAchievements are called.
	/// </summary>
	/// <param name="eventName">Name of the event.</param>
	/// <param name="achievementId">Achievement identifier. leave this blank to updaed ALL achievment progress.</param>
	public void RegisterReportProgressEvent(string eventName, string achievementId = "")
	{
		if (!_initialized)
		{
			Debug.LogError("Tried to register report progress event without initializing AchievementManager!");
			return;
		}
		ReportProgressEventStruct evt = new ReportProgressEventStruct();
		evt.eventName = eventName;
		evt.achievementId = achievementId;

		// An entry equal to an existing one is ignored. A new achievement id on a known event name
		// is stored without a second listener.
		bool foundOtherAch = false;
		foreach(ReportProgressEventStruct eachEvent in _reportProgressEvents)
		{
			if (eachEvent.Equals(evt))
			{
				return;
			}
			if (eachEvent.eventName == evt.eventName)
			{
				foundOtherAch = true;
			}
		}

		_reportProgressEvents.Add(evt);

		// Only one listener is added per event name. The handler already walks every entry for
		// that name, so a second listener would report twice.
		if (!foundOtherAch)
		{
			EventManager.Instance.AddEventListener(evt.eventName, _HandleReportProgressEvent);
		}
	}

	/// <summary>
	/// 	This is used to register events which can be used to tell the achievment manager that its time to reset 
	/// 	the achievemetns manager like when your level manger sends out an OnLevelComplete event. This can be useful
	/// 	after an achievementCompleted event gets sent
	/// </summary>
	/// <param name="eventName">Name of the event.</param>
	public void RegisterResetAchievementsEvent(string eventName)
	{
		if (!_initialized)
		{
			Debug.LogError("Tried to register reset achievements event without initializing AchievementManager!");
			return;
		}

		EventManager.Instance.AddEventListener(eventName, _HandleResetEvent);
		_resetEvents.Add(eventName);
	}

	/// <summary>
	/// 	This should be called to register the progress of an achievement.
	/// </summary>
	/// <param name="achievementId">Achievement identifier.</param>
	/// <param name="percentCompleted">Percent completed.</param>
	public void ReportProgress(string achievementId, double percentCompleted)
	{
		if (!_initialized)
		{
			Debug.LogError("Tried to report progress without initializing AchievementManager!");
			return;
		}
		if (achievementManagerImplementation != null)
		{
			achievementManagerImplementation.ReportProgress(achievementId, percentCompleted);
		}
		else
		{
			Debug.LogWarning("Tried to report progress of [" + percentCompleted + "%] to achievement with id [" 
			                 + achievementId + "] with no current AchievementManagerImplementation!");
		}
	}

	/// <summary>
	/// 	This is called to load all your local archievments and update them to the platform locally (without having to 
	/// 	complete the objective step by step. You usually want to call it each time your GameManager is loaded
	/// </summary>
	public void LoadProgress()
	{
		if (!_initialized)
		{
			Debug.LogError("Tried to load progress without initializing AchievementManager!");
			return;
		}
		LoadAchievements(_HandleAchievementsLoaded);
	}
	
	/// <summary>
	/// 	This is used to load all the achievements progress in the <see cref="IAchievementManager"/>
	/// 	This is an async call and will return on the callback once things and done
	/// </summary>
	/// <param name="callback">A function to run in order to retreive the progress.</param>
	public void LoadAchievements(Action<IAchievement[]> callback)
	{
		if (!_initialized)
		{
			Debug.LogError("Tried to load achievements without initializing AchievementManager!");
			return;
		}
		if (achievementManagerImplementation != null)
		{
			achievementManagerImplementation.LoadAchievements(callback);
		}
		else
		{
			Debug.LogWarning("Tried to load achievements with no current AchievementManagerImplementation!");
		}
	}
	
	/// <summary>
	/// 	This kind of serves as the Register function but also actually adds it to the AchievementManager
	/// </summary>
	/// <param name="achievement">Achievement.</param>
	public void AddAchievement(Achievement achievement)
	{
		if (!_initialized)
		{
			Debug.LogError("Tried to add achievement without initializing AchievementManager!");
			return;
		}
		// The local list never holds the same achievement twice, but the implementation still
		// receives every call.
		if (!_achievements.Contains(achievement))
		{
			_achievements.Add(achievement);
		}

		if (achievementManagerImplementation != null)
		{
			achievementManagerImplementation.AddAchievement(achievement);
		}
		else
		{
			Debug.LogWarning("Tried to add achievement with no current AchievementManagerImplementation!");
		}	
	}

	/// <summary>
	/// 	This should be called to reset all the achievements
	/// </summary>
	public void ResetAchievements()
	{
		if (!_initialized)
		{
			Debug.LogError("Tried to reset achievements without initializing AchievementManager!");
			return;
		}
		if (achievementManagerImplementation != null)
		{
			achievementManagerImplementation.ResetAchievements();
		}
		else
		{
			Debug.LogWarning("Tried to reset achievements with no current AchievementManagerImplementation!");
		}

		// Completed achievements stay unsubscribed. Unsubscribing first keeps the handler attached
		// exactly once even if it was already attached.
		foreach(Achievement achievement in _achievements)
		{
			if (!achievement.isCompleted)
			{
				achievement.Completed -= _HandleAchievementCompleted;
				achievement.Completed += _HandleAchievementCompleted;
			}
		}
	}
	
	/// <summary>
	/// 	This is used to get an achievement after its been Registered/Added
	/// </summary>
	/// <returns>The achievement.</returns>
	/// <param name="achievementId">Achievement identifier.</param>
	public Achievement GetAchievement(string achievementId)
	{
		foreach(Achievement achievement in _achievements)
		{
			if (achievement.id == achievementId)
			{
				return achievement;
			}
		}
		return null;
	}

	/// <summary>
	/// 	This means that a a listened event occured which we thought would be OK for reporting progress on a 
	/// 	achievemetn which has progress available. (not complete to 100%)
	/// </summary>
	/// <param name="evt">Evt.</param>
	private void _HandleReportProgressEvent(BaseEvent evt)
	{
		// Tracks which achievements were already reported, so several entries for one event report
		// each achievement at most once.
		List<Achievement> achievementsFound = new List<Achievement>();
		foreach(ReportProgressEventStruct report in _reportProgressEvents)
		{
			
			if (report.eventName == evt.type)
			{
				if (!string.IsNullOrEmpty(report.achievementId))
				{
					// An entry with an id reports that achievement even without new progress.
					// Missing or completed achievements are skipped.
					Achievement achievement = GetAchievement(report.achievementId);
					if (achievement != null && !(achievement.isCompleted) && !achievementsFound.Contains(achievement))
					{
						ReportProgress(achievement.id, achievement.progress * 100f);
						achievementsFound.Add(achievement);
					}
				}
				else
				{
					foreach(Achievement achievement in _achievements)
					{
						// An entry with an empty id reports only incomplete achievements that have
						// progress above 0 and unreported new progress.
						if (!(achievement.isCompleted) && achievement.progress > 0f && achievement.hasNewProgress 
						    && !achievementsFound.Contains(achievement))
						{
							ReportProgress(achievement.id, achievement.progress * 100f);
							achievementsFound.Add(achievement);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 	This is used when an event is received to tell us about it in order to reset all the achievemnts.
	/// </summary>
	/// <param name="evt">Evt.</param>
	private void _HandleResetEvent(BaseEvent evt)
	{
		ResetAchievements();
	}

	/// <summary>
	/// 	This is used to repot completeing the achievemetn so it can be used on the platform.
	/// </summary>
	/// <param name="objective">Objective.</param>
	private void _HandleAchievementCompleted(Objective objective)
	{
		// Assumes only Achievement instances subscribe to this handler; any other Objective type
		// throws InvalidCastException.
		Achievement achievement = (Achievement)objective;
		Debug.Log("Achievement Completed: " + achievement.id);
		// Repeatable achievements stay subscribed so that they can report completion again.
		if (!achievement.achievableMoreThanOnce)
		{
			achievement.Completed -= _HandleAchievementCompleted;
		}
		ReportProgress(achievement.id, achievement.progress * 100f);

	}

	/// <summary>
	/// 		This Report all the progress on the achievemnt
	/// </summary>
	/// <param name="achievementProgresses">The achievement progresses loaded from the platform.</param>
	private void _HandleAchievementsLoaded(IAchievement[] achievementProgresses)
	{
		List<Achievement> achievementsFound = new List<Achievement>();
		foreach(IAchievement achievementProgress in achievementProgresses)
		{

			Achievement achievementToReport = GetAchievement(achievementProgress.id);

			if (achievementToReport != null)
			{
				// The platform percentage is brought back to 0–1; 50 becomes 0.5. At 1 or above
				// the achievement is marked completed.
				achievementToReport.progress = (float)achievementProgress.percentCompleted / 100f;
				if (achievementToReport.progress >= 1f)
				{
					achievementToReport.isCompleted = true;
				}
				achievementsFound.Add(achievementToReport);
			}
		}
		foreach(Achievement achievement in _achievements)
		{
			if (achievement.progress > 0f)
			{
				// Local progress is pushed up when the platform does not know the achievement or
				// local progress has not been reported yet.
				if (!(achievementsFound.Contains(achievement)) || achievement.hasNewProgress)
				{
					ReportProgress(achievement.id, achievement.progress * 100f);
				}
			}
			// Only incomplete achievements get the completion handler.
			if (!achievement.isCompleted)
			{
				achievement.Completed += _HandleAchievementCompleted;
			}
		}
	}
}
