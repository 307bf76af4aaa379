/*
 * Singleton front for leaderboards that forwards calls to an ILeaderboardManager assigned to
 * leaderboardManagerImplementation, and logs instead of throwing when none is set. It also turns
 * named events into score reports. RegisterReportScoreEvent records an event name, a leaderboard
 * id and a score variable. When EventManager dispatches that event, the variable is read from
 * VarManager and reported. The implementation must be assigned before Initialize, which
 * initializes it and creates the registration list; most calls refuse to run until then.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class LeaderboardManager : Singleton<LeaderboardManager>, ILeaderboardManager {

	/// <summary>
	/// Suffix added to a leaderboard id to name the variable that holds the last score the service
	/// confirmed, so "hs" gives "hs_LAST_SYNCHED_SCORE".
	/// </summary>
	public const string _LAST_SYNCHED_SCORE = "_LAST_SYNCHED_SCORE";

	public ILeaderboardManager leaderboardManagerImplementation;
	private List<ReportScoreEventStruct> _reportScoreEvents;
	private bool _initialized;

	public ILocalUser currentUser {
		get {
			if (leaderboardManagerImplementation != null) {
				return leaderboardManagerImplementation.currentUser;
			}
			return null;
		}
	}

	/// <summary>
	/// Without an implementation this returns before _initialized is set, so a later call can
	/// succeed once one is assigned.
	/// </summary>
	public void Initialize() {
		if (_initialized) {
			return;
		}

		if (leaderboardManagerImplementation != null) {
			leaderboardManagerImplementation.Initialize();
		}
		else {
			UnityEngine.Debug.LogError("Tried to initialize with no current LeaderboardManagerImplementation");
			return;
		}
		
		// Keeps this object alive across scene loads, so its event listeners and registrations
		// persist.
		DontDestroyOnLoad(this);
		_reportScoreEvents = new List<ReportScoreEventStruct>();
		_initialized = true;
	}

	/// <summary>
	/// Removes the listener once per registration, even when several share an event name.
	/// _reportScoreEvents is null if Initialize never completed, hence the check.
	/// </summary>
	void OnDestroy() {
		if (Singleton<EventManager>.exists && _reportScoreEvents != null) {
			foreach (ReportScoreEventStruct eventStruct in _reportScoreEvents) {
				Singleton<EventManager>.Instance.RemoveEventListener(eventStruct.eventName, _HandleReportScoreEvent);
			}	
		}
	}

	public void RegisterReportScoreEvent(string eventName, string leaderboardId, string scoreVarName) {
		if (!_initialized) {
			UnityEngine.Debug.LogError("Tried to register a report score event without initializing LeaderboardManager!");
			return;
		}
		
		ReportScoreEventStruct eventStruct = new ReportScoreEventStruct();
		eventStruct.eventName = eventName;
		eventStruct.leaderBoardId = leaderboardId;
		eventStruct.scoreVarName = scoreVarName;

		// found records that a listener for this event name already exists, so one event feeding
		// several leaderboards gets one listener. A registration equal to an existing one returns
		// with nothing changed.
		bool found = false;
		foreach (ReportScoreEventStruct rses in _reportScoreEvents) {
			if (rses.Equals(eventStruct)) {
				return;
			}
			else if (rses.eventName == eventStruct.eventName) {
				found = true;
			}
		}

		_reportScoreEvents.Add(eventStruct);

		if (!found) {
			Singleton<EventManager>.Instance.AddEventListener(eventStruct.eventName, _HandleReportScoreEvent);
		}
	}

	public void RegisterLeaderboard(string leaderboardId) {
		if (!_initialized) {
			UnityEngine.Debug.LogError("Tried to register leaderboard without initializing LeaderboardManager!");
			return;
		}

		if (leaderboardManagerImplementation != null) {
			leaderboardManagerImplementation.RegisterLeaderboard(leaderboardId);
		}
		else {
			UnityEngine.Debug.LogWarning("Tried to register leaderboard with id [" + leaderboardId + "] with no current implementation!");
		}
	}

	/// <summary>
	/// Unlike the other calls, this and ShowLeaderboard skip the _initialized check; without an
	/// implementation this returns 0.
	/// </summary>
	public int GetLastSynchedScore(string leaderboardId) {
		if (leaderboardManagerImplementation != null) {
			return leaderboardManagerImplementation.GetLastSynchedScore(leaderboardId);
		}
		else {
			UnityEngine.Debug.LogWarning("Tried to get LastSynchedScore for leaderboard with id [" + leaderboardId + "] with no current implementation!");
		}

		return 0;
	}

	public void ReportScore(string leaderboardId, long score) {
		if (!_initialized) {
			UnityEngine.Debug.LogError("Tried to report score without initializing LeaderboardManager!");
			return;
		}

		if (leaderboardManagerImplementation != null) {
			leaderboardManagerImplementation.ReportScore(leaderboardId, score);
		}
		else {
			UnityEngine.Debug.LogWarning("Tried to report score of [" + score + "] to leaderboard with id [" + leaderboardId + "] with no current implementation!");
		}
	}

	public void LoadScores(string leaderboardId, Action<ScoreData[]> callback, UserScope userScope = UserScope.FriendsOnly, TimeScope timeScope = TimeScope.AllTime) {
		if (!_initialized) {
			UnityEngine.Debug.LogError("Tried to load scores without initializing LeaderboardManager!");
			return;
		}

		if (leaderboardManagerImplementation != null) {
			leaderboardManagerImplementation.LoadScores(leaderboardId, callback, userScope, timeScope);
		}
		else {
			UnityEngine.Debug.LogWarning("Tried to load scores of leaderboard with id [" + leaderboardId + "] with no current implementation!");
		}
	}

	public void ShowLeaderboard(string leaderboardID) {
		if (leaderboardManagerImplementation != null) {
			leaderboardManagerImplementation.ShowLeaderboard(leaderboardID);
		}
		else {
			UnityEngine.Debug.LogWarning("Tried to show leaderboard with id [" + leaderboardID + "] with no current implementation!");
		}
	}

	/// <summary>
	/// Every registration whose event name matches the event's type reports to its own leaderboard,
	/// so one event can post to several boards. Convert.ToInt64 turns a null variable value into 0.
	/// </summary>
	private void _HandleReportScoreEvent(BaseEvent evt) {
		foreach (ReportScoreEventStruct eventStruct in _reportScoreEvents) {
			if (eventStruct.eventName == evt.type) {
				long score = Convert.ToInt64(Singleton<VarManager>.Instance.GetVarGeneric(eventStruct.scoreVarName));
				ReportScore(eventStruct.leaderBoardId, score);
			}
		}
	}
}
