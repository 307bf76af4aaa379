/*
 * Serves Game Center leaderboards and achievements by turning each request into a command on one
 * CommandQueue, which Initialize creates, starts and first fills with authentication. Achievement
 * progress and resets go both to the queue and to a child LocalAchievementManager, while
 * LoadAchievements reads from the platform only. Successfully reported scores are saved per
 * leaderboard in a "_LAST_SYNCHED_SCORE" variable. Initialize must run before other members, since
 * the queue, cache and local manager are created there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// 	This implements the <see cref="ILeaderboardManager"/> and <see cref="IAchievementManager"/> 
/// 	to do leaderboard and achivment functions for iOS via the GameCenter APIs
/// </summary>
public class GameCenterManager : MonoBehaviour, IAchievementManager, ILeaderboardManager, IOnlineLeaderboardManager
{
	/// <summary>
	/// Event type dispatched through EventManager, with the local user as payload, once
	/// authentication succeeds.
	/// </summary>
	public const string USER_AUTHENTICATED = "GAMECENTER_USER_AUTHENTICATED";

	public event Action<bool> AuthenticationResult;

	private ILocalUser _currentUser;
	public ILocalUser currentUser
	{
		get
		{
			return _currentUser;
		}
	}

	/// <summary>
	/// Set by the failure callback and cleared on success. When it is set, a later success restarts
	/// the command queue.
	/// </summary>
	public bool authenticationFailed
	{
		get;
		private set;
	} 

	public bool serviceUnavailable
	{
		get;
		private set;
	}

	#region GameController
	/// <summary>
	/// Caches one ILeaderboard per combination of id, user scope and time scope, keyed as built in
	/// _GetLeaderboard.
	/// </summary>
	private Dictionary<string, ILeaderboard> _leaderboards;
	private CommandQueue _commandQueue;
	private IAchievementManager _localAchievementManager;
	private bool _initialized = false;

	public void Initialize()
	{
		if (_initialized) return;
		DontDestroyOnLoad(this);
		_leaderboards = new Dictionary<string, ILeaderboard>();
		_commandQueue = new CommandQueue(true, null, _HandleError);
		_commandQueue.Start();
		serviceUnavailable = false;
		// Authentication is added as soon as the queue starts, so it is queued ahead of every
		// other command.
		_commandQueue.AddCommand(new AuthenticateLocalUserCommand(_HandleAuthenticated, _HandleAuthenticationFailed));
		_localAchievementManager = ZentaVel.CreateMonoBehaviourObject<LocalAchievementManager>();
		_localAchievementManager.transform.parent = transform;
		_localAchievementManager.Initialize();
		_initialized = true;
	}

	private void OnDestroy()
	{
		_commandQueue.Stop();
	}
	
	public void RegisterLeaderboard(string leaderboardId)
	{
		// Registers an int variable defaulting to 0, for example HIGH_LAST_SYNCHED_SCORE, and
		// marks it for saving. ReportScore's success callback and GetLastSynchedScore use the same
		// key.
		VarManager.Instance.RegisterVar(new VarData<int>(leaderboardId + "_LAST_SYNCHED_SCORE", 0));
		SaveDataManager.Instance.RegisterVar(leaderboardId + "_LAST_SYNCHED_SCORE");
		SaveDataManager.Instance.RegisterSaveEvent(leaderboardId + "_LAST_SYNCHED_SCORE");
	}
	#endregion GameController
	
	#region LeaderboardManager
	public void ReportScore(string leaderboardId, long score)
	{
		_commandQueue.AddCommand(new ReportScoreCommand(score, leaderboardId, _HandleLeaderboardScoreReported));
	}
	
	public int GetLastSynchedScore(string leaderboardId)
	{
		// Holds the last successfully reported score, starting at 0 after RegisterLeaderboard.
		return VarManager.Instance.GetVar<int>(leaderboardId + "_LAST_SYNCHED_SCORE");
	}
	#endregion LeaderboardManager
	
	#region OnlineLeaderboardManager
	public void LoadScores(string leaderboardId, Action<ScoreData[]> callback, 
	                       UserScope userScope = UserScope.FriendsOnly, TimeScope timeScope = TimeScope.AllTime)
	{
		ILeaderboard leaderboard = _GetLeaderboard(leaderboardId, userScope, timeScope);
		_commandQueue.AddCommand(new LeaderboardLoadScoresCommand(leaderboard, callback,
		                                                          _HandleLeaderboardScoresLoaded, _HandleLeaderboardScoresLoadFailed));
	}
	
	public void ShowLeaderboard(string leaderboardID)
	{
		GameCenterPlatform.ShowLeaderboardUI(leaderboardID, TimeScope.AllTime);
	}
	#endregion OnlineLeaderboardManager

	#region AchievementManager
	public void ReportProgress(string achievementId, double percentCompleted)
	{
		// The platform report is queued, but the local manager is updated immediately without
		// waiting for the platform result.
		_commandQueue.AddCommand(new ReportProgressCommand(achievementId, percentCompleted, null, null));
		_localAchievementManager.ReportProgress(achievementId, percentCompleted);
	}

	public void LoadAchievements(Action<IAchievement[]> callback)
	{
		_commandQueue.AddCommand(new LoadAchievementsCommand(callback));
	}

	public void AddAchievement(Achievement achievement)
	{
		_localAchievementManager.AddAchievement(achievement);
	}

	public void ResetAchievements()
	{
		_commandQueue.AddCommand(new ResetAchievementsCommand());
		_localAchievementManager.ResetAchievements();
	}
	#endregion AchievementManager
	
	#region LocalFunctions
	private ILeaderboard _GetLeaderboard(string leaderboardId, UserScope userScope, TimeScope timeScope)
	{
		// Example: id "HIGH" with FriendsOnly and AllTime gives the key "HIGHFriendsOnlyAllTime".
		string key = leaderboardId + userScope.ToString() + timeScope.ToString();
		if (!_leaderboards.ContainsKey(key))
		{
			_leaderboards[key] = _InitializeLeaderboard(leaderboardId, userScope, timeScope);
		}
		return _leaderboards[key];
	}

	private ILeaderboard _InitializeLeaderboard(string leaderboardId, UserScope userScope, TimeScope timeScope)
	{
		ILeaderboard leaderboard = Social.CreateLeaderboard();
		leaderboard.id = leaderboardId;
		leaderboard.userScope = userScope;
		leaderboard.timeScope = timeScope;
		return leaderboard;
	}
	#endregion LocalFunctions
	
	#region CommandCallbacks
	private void _HandleError(object result)
	{
		Debug.LogWarning("There was an error in one of the GameCenter commands" + (result != null ? ": " + result.ToString() : "."));
	}

	private void _HandleAuthenticated(object result)
	{
		Debug.Log("GameCenter Authenticated");
		// Restarts the queue only after an earlier failure set the flag, then clears the flag.
		if (authenticationFailed)
		{
			_commandQueue.Start();
		}
		authenticationFailed = false;
		GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		// A null result skips storing the user and the USER_AUTHENTICATED dispatch, but
		// AuthenticationResult still fires.
		if (result != null)
		{
			_currentUser = (ILocalUser)result;
			EventManager.Instance.DispatchEvent(new BaseEvent(USER_AUTHENTICATED, _currentUser));
		}

		if (AuthenticationResult != null)
		{
			AuthenticationResult(true);
		}
	}
	
	private void _HandleAuthenticationFailed(object result)
	{
		Debug.Log("GameCenter Authentication Failed");
		authenticationFailed = true;
		if (AuthenticationResult != null)
		{
			AuthenticationResult(false);
		}
	}

	private void _HandleLeaderboardScoreReported(object result)
	{
		LeaderboardScore leaderboardScore = (LeaderboardScore)result;
		// The score is narrowed from long to int to fit the saved int variable. Only success
		// reaches here, because ReportScore passes no error callback, so failed reports leave the
		// stored value unchanged.
		VarManager.Instance.SetVar(leaderboardScore.leaderboardId + "_LAST_SYNCHED_SCORE", (int)leaderboardScore.score);
		Debug.Log("Score succesfully reported!");
	}
	
	/// <summary>
	/// Scores already reach the caller through the callback given to LoadScores, so the command
	/// result is not used here.
	/// </summary>
	private void _HandleLeaderboardScoresLoaded(object result)
	{
	}
	
	private void _HandleLeaderboardScoresLoadFailed(object result)
	{
	}
	#endregion CommandCallbacks
}
