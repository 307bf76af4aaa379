/*
 * Google Play Games backend that acts as both the achievement manager and the leaderboard manager.
 * Each network action is added as a command to one CommandQueue, and the first one added is user
 * authentication. Achievement progress is also mirrored into a child LocalAchievementManager. The
 * last reported score for each leaderboard is kept in saved VarManager variables. Callers pass
 * their own ids, which are looked up in the alias dictionaries by direct indexing, so an
 * unregistered id throws KeyNotFoundException. Initialize must run before anything that uses the
 * queue or the local manager.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class PlayStoreManager : MonoBehaviour, IAchievementManager, ILeaderboardManager, IOnlineLeaderboardManager {
	
	/// <summary>
	/// Raised with true after each successful authentication and with false after each failure.
	/// </summary>
	public event Action<bool> AuthenticationResult;


	//user authentication
	private ILocalUser _currentUser;
	private Dictionary<string, ILeaderboard> _leaderboards;
	private CommandQueue _commandQueue;
	private IAchievementManager _localAchievementManager;
	private bool _initialized;

	private Dictionary<string, string> _leaderboardAliases = new Dictionary<string,string>();
	private Dictionary<string, string> _achievementAliases = new Dictionary<string, string>();
	/// <summary>
	/// Event type dispatched through EventManager, with the ILocalUser as its data, when
	/// authentication returns a user.
	/// </summary>
	public const string USER_AUTHENTICATED = "GAMECENTER_USER_AUTHENTICATED";

	public ILocalUser currentUser {
		get {return _currentUser;}
	}

	/// <summary>
	/// Set on authentication failure; while it is true, the next successful authentication restarts
	/// the command queue.
	/// </summary>
	public bool authenticationFailed {get;private set;}
	/// <summary>
	/// Set when the failure text contains SERVICE_VERSION_UPDATE_REQUIRED; only Initialize clears
	/// it.
	/// </summary>
	public bool serviceUnavailable{get;private set;}

	public void Initialize() {
		if (_initialized) {
			return;
		}

		_leaderboards = new Dictionary<string, ILeaderboard>();
		// Errors from any queued command go to _HandleError, which only logs them.
		_commandQueue = new CommandQueue(true, null, _HandleError);
		_commandQueue.Start();
		serviceUnavailable = false;
		//Authenticate the current user.
		_commandQueue.AddCommand(new AuthenticatePlayStoreUserCommand(_HandleAuthenticated, _HandleAuthenticationFailed), true);
		
		//create a manager for local achievements
		_localAchievementManager = ZentaVel.CreateMonoBehaviourObject<LocalAchievementManager>();
		// Parenting the local manager to this object means it is destroyed along with this object.
		_localAchievementManager.transform.parent = transform;
		_localAchievementManager.Initialize();

		_initialized = true;
	}

	public void RegisterLeaderboardAlias(string leaderboardID, string gpgLeaderboardID) {
		// Dictionary.Add throws on a repeated id, so each id can be aliased only once.
		_leaderboardAliases.Add(leaderboardID, gpgLeaderboardID);
	}

	public void RegisterLeaderboard(string leaderboardId) {
		// From here on the Play Games id is used, including in the saved variable name.
		leaderboardId = _leaderboardAliases[leaderboardId];

		// Registers the last-synched-score variable with an initial value of 0, then registers it
		// with SaveDataManager both as a saved variable and as a save event.
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>(leaderboardId + LeaderboardManager._LAST_SYNCHED_SCORE, 0));
		Singleton<SaveDataManager>.Instance.RegisterVar(leaderboardId + LeaderboardManager._LAST_SYNCHED_SCORE);
		Singleton<SaveDataManager>.Instance.RegisterSaveEvent(leaderboardId + LeaderboardManager._LAST_SYNCHED_SCORE);
	}

	public void ReportScore(string leaderboardId, long score) {
		leaderboardId = _leaderboardAliases[leaderboardId];

		_commandQueue.AddCommand(new GPGReportScoreCommand(score, leaderboardId, _HandleLeaderboardScoreReported), true);
	}

	public int GetLastSynchedScore(string leaderboardId) {
		leaderboardId = _leaderboardAliases[leaderboardId];

		return Singleton<VarManager>.Instance.GetVar<int>(leaderboardId + LeaderboardManager._LAST_SYNCHED_SCORE);
	}

	public void LoadScores(string leaderboardId, Action<ScoreData[]> callback, UserScope userScope = UserScope.FriendsOnly, TimeScope timeScope = TimeScope.AllTime) {
		leaderboardId = _leaderboardAliases[leaderboardId];

		ILeaderboard leaderboard = _GetLeaderboard(leaderboardId, userScope, timeScope);
		_commandQueue.AddCommand(new GPGLeaderboardLoadScoresCommand(leaderboard, callback, _HandleLeaderboardScoresLoaded, _HandleLeaderboardScoresLoadFailed), true);
	}

	public void ShowLeaderboard(string leaderboardId) {
		leaderboardId = _leaderboardAliases[leaderboardId];

		PlayGameServices.showLeaderboard(leaderboardId, GPGLeaderboardTimeScope.AllTime);
	}

	public void RegisterAchievementAlias(string achievementId, string gpgAchievementId) {
		_achievementAliases.Add(achievementId, gpgAchievementId);
	}
	
	public void ReportProgress(string achievementId, double percentCompleted) {
		// At 100 or more the Play Games achievement is unlocked, and only then is the alias looked
		// up. Every percent is still stored locally as a fraction, so 40 becomes 0.4.
		if (percentCompleted >= 100) {
			_commandQueue.AddCommand(new GPGUnlockAchievementCommand(_achievementAliases[achievementId]), true);
		}
		_localAchievementManager.ReportProgress(achievementId, percentCompleted);
	}

	public void LoadAchievements(Action<IAchievement[]> callback) {
		_commandQueue.AddCommand(new GPGLoadAchievementsCommand(callback), true);
	}

	public void AddAchievement(Achievement achievement) {
		_localAchievementManager.AddAchievement(achievement);
	}

	public void ResetAchievements() {
		// Queues the platform reset and clears the local progress variables at once, without
		// waiting for the queued command.
		_commandQueue.AddCommand(new ResetAchievementsCommand(), true);
		_localAchievementManager.ResetAchievements();
	}

	private ILeaderboard _GetLeaderboard(string leaderboardId, UserScope userScope, TimeScope timeScope) {
		// The cache key joins the id and both scope names, for example "lbFriendsOnlyAllTime", so
		// each combination reuses one GPGLeaderboard.
		string lbKey = leaderboardId + userScope.ToString() + timeScope.ToString();
		if (!_leaderboards.ContainsKey(lbKey)) {
			_leaderboards[lbKey] = _InitializeLeaderboard(leaderboardId, userScope, timeScope);
		}
		return _leaderboards[lbKey];
	}
	
	private ILeaderboard _InitializeLeaderboard(string leaderboardId, UserScope userScope, TimeScope timeScope) {
		ILeaderboard leaderboard = new GPGLeaderboard();
		leaderboard.id = leaderboardId;
		leaderboard.userScope = userScope;
		leaderboard.timeScope = timeScope;
		
		return leaderboard;
	}
	
	private void _HandleError(object result) {
		Debug.LogWarning("There was an error in one of the PlayStore commands" + (result != null ? (": " + result) : "."));
		Debug.LogWarning("The user is signed in: " + PlayGameServices.isSignedIn());
	}

	/// <summary>
	/// Restarts the queue only when a failure came before this success.
	/// </summary>
	private void _HandleAuthenticated(object result) {
		if (authenticationFailed) {
			_commandQueue.Start();
		}
		authenticationFailed = false;
		// A null result leaves _currentUser unchanged and sends no event, but AuthenticationResult
		// still receives true.
		if (result != null) {
			_currentUser = (ILocalUser)result;
			Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(USER_AUTHENTICATED, _currentUser));
		}
		
		if (AuthenticationResult != null) {
			AuthenticationResult(true);
		}
	}

	private void _HandleAuthenticationFailed(object result) {
		// A null result becomes an empty string, so the Contains check below cannot throw.
		string s = result != null ? result.ToString() : string.Empty;

		if (s.Contains("SERVICE_VERSION_UPDATE_REQUIRED")) {
			serviceUnavailable = true;
		}

		authenticationFailed = true;

		if (AuthenticationResult != null) {
			AuthenticationResult(false);
		}
	}

	private void _HandleLeaderboardScoresLoaded(object result) {
	}

	private void _HandleLeaderboardScoresLoadFailed(object result) {
		// A failed load while the player is not signed in, and no failure is recorded yet, is
		// treated as an authentication failure. It passes null, so serviceUnavailable stays
		// unchanged.
		if (!authenticationFailed && !PlayGameServices.isSignedIn()) {
			_HandleAuthenticationFailed(null);
		}
	}

	private void _HandleLeaderboardScoreReported(object result) {
		// The result's leaderboardId is the Play Games id, which matches the variable registered
		// earlier. The long score is cast to int, so values outside int range wrap.
		LeaderboardScore score = (LeaderboardScore)result;
		Singleton<VarManager>.Instance.SetVar<int>(score.leaderboardId + LeaderboardManager._LAST_SYNCHED_SCORE, (int)score.score);
	}
}
