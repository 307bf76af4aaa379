/*
 * Persistent singleton that starts up the game. On the first Start it runs the init commands in a
 * fixed order, can apply a debug full unlock, subscribes to health and reset events, and
 * dispatches GAME_READY 0.1 seconds later. Its paused property pauses and resumes the game, and
 * the reset-stats handler wipes progress and re-initialises the managers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
	// Initialization state
	bool _initialized;
	/// <summary>
	/// Reports whether _Init has run, not whether a round is being played.
	/// </summary>
	public bool started { get { return _initialized; } }
	
	bool _paused;
	public bool paused
	{
		get { return _paused; }
		set {
			// Returning early when the value is unchanged stops PAUSE or RESUME from firing twice
			// and looping sounds from being paused twice.
			if( _paused == value )
				return;
			
			_paused = value;
			if( value ) {
				// A time scale of 0 stops FixedUpdate and scaled-time timers such as Invoke across
				// the game.
				Time.timeScale = 0.0F;
				Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.PAUSE));
				Singleton<AudioManager>.Instance.PauseAllLoopingSounds();
			}
			else {
				Time.timeScale = 1.0F;
				Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.RESUME));
				Singleton<AudioManager>.Instance.ResumeAllLoopingSounds();
			}			
		}
	}
	
	// -------------------------------------------------------------------
	// MonoBehaviour
	// -------------------------------------------------------------------
	void Awake()
	{
		// Keeps this object alive across scene loads, so its state persists.
		DontDestroyOnLoad(transform.gameObject);
	}
	
	void OnDestroy()
	{
		_RemoveEventListeners();
	}
	
	
	public void Start()
	{
		if( _initialized == false ) {
			_Init();
		}
	}
	
	void _Init()
	{
		// The flag is set first, so a Start call made during init does not start it again.
		_initialized = true;		
		// vSync is turned off because Unity ignores targetFrameRate while vSyncCount is non-zero.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 30;

		Singleton<StateManager>.Instance.Init();
		Singleton<StateManager>.Instance.state = "LOADING";
		
		new InitVarsCommand().Execute();
		new InitSaveDataCommand().Execute();
		
		new InitWorldsCommand().Execute();
		new InitStatisticsCommand().Execute();
		new InitEnemyCommand().Execute();
		new InitPowerUpsCommand().Execute();
		
		new InitHousesCommand().Execute();
		new InitTutorialsCommand().Execute();
		new InitWardrobeCommand().Execute();
		new InitStaffsCommand().Execute();
		new InitMissionsCommand().Execute();
		new InitPopupsCommand().Execute();
		
		new InitResourcesCommand().Execute();
		new InitAudioCommand().Execute();
		new InitMenuCommand().Execute();
		new InitTowerLevelsCommand().Execute();
		new InitColorsCommand().Execute();
		
		new InitSocialCommand().Execute();
		new InitRatingsCommand().Execute();
		new InitLeaderboardCommand().Execute();
		
		if(Singleton<SettingsManager>.Instance.useAchievements)
			new InitAchievementsCommand().Execute();
		
		new InitCameraShakesCommand().Execute();
		new InitMonetizationCommand().Execute();
		
		// Save data loads only after all the Init commands, and the debug block below runs after
		// loading, so its values overwrite the loaded ones.
		new LoadSaveDataCommand().Execute();
		new InitLanguageCommand().Execute();
		
		if(Singleton<SettingsManager>.Instance.debugFullUnlock)
		{
			// Debug only: sets fixed upgrade levels, staff, world, house and tutorial flags.
			Singleton<SaveDataManager>.Instance.suspendEventHandling = true;
			
			Singleton<VarManager>.Instance.SetVar<int>("UpgradableMana",6);
			Singleton<VarManager>.Instance.SetVar<int>("UpgradableHealth",3);
			Singleton<VarManager>.Instance.SetVar<int>("UpgradableMiniBase",-1);
			Singleton<VarManager>.Instance.SetVar<int>("UpgradableStabilize",-1);
			Singleton<VarManager>.Instance.SetVar<int>("UpgradableGoldenBricks",-1);
			Singleton<VarManager>.Instance.SetVar<int>("UpgradableLongBricks",3);
			Singleton<VarManager>.Instance.SetVar<bool>("STAFF_MAGICIAN",true);
			Singleton<VarManager>.Instance.SetVar<string>("SelectedStaff", "STAFF_MAGICIAN");
			
			
			Singleton<VarManager>.Instance.SetVar<int>("WORLD_5", 1);
			Singleton<VarManager>.Instance.SetVar<bool>("WORLD_6UnlockShown", true);
			Singleton<VarManager>.Instance.SetVar<string>("SelectedWorld","WORLD_6");
			
			Singleton<VarManager>.Instance.SetVar<string>("SelectedHouse","CLOUD_CASTLE");
			
			Singleton<VarManager>.Instance.SetVar<bool>("TUTORIAL_ENDLESS", true);
			// Builds keys by concatenation; for example, "EnemyIce" sets
			// "EnemyIceINTRODUCTION_SHOWN" and "EnemyIce_End_Count_Total" = 3.
			string[] allEvents = {"EnemyIce","EnemyInvisible","EnemyLarge","EnemyObstacle","EnemySpeedUp"};
			foreach( string eventName in allEvents )
			{
				Singleton<VarManager>.Instance.SetVar<bool>(eventName+"INTRODUCTION_SHOWN", true);
				Singleton<VarManager>.Instance.SetVar<float>(eventName+"_End_Count_Total", 3);
			}
				
			
		}
		new RegisterLeaderboardScoreEventsCommand().Execute();
		new SynchGameCenterCommand().Execute();
		new InitContentCommand().Execute();
		new InitAnalyticsCommand().Execute();
		
		_AddEventListeners();
		
		// WaitForSeconds uses scaled time, so GAME_READY is held back while the time scale is 0.
		StartCoroutine("WaitToStart");
	}
	
	IEnumerator WaitToStart()
	{
		yield return new WaitForSeconds(0.1f);
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.GAME_READY));
	}
	
	void _AddEventListeners()
	{
		// Both a discarded brick and a dropped brick cost one point of health.
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_DISCARDED, _HandleHealthDown);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_DROPPED, _HandleHealthDown);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.RESET_STATS, _HandleResetStats);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.DEBUG_LOSE_LIFE, _HandleLoseLife);
	}
	
	void _RemoveEventListeners()
	{
		// Guarded because EventManager may already be gone at shutdown.
		if( Singleton<EventManager>.exists ) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_DISCARDED, _HandleHealthDown);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_DROPPED, _HandleHealthDown);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.RESET_STATS, _HandleResetStats);
		}
	}
	
	void _HandleHealthDown(BaseEvent evt)
	{
		// Health is kept only when all three hold: a tutorial is active, it has health disabled,
		// and the state is INTRO.
		if(Singleton<TutorialsManager>.Instance.hasActiveTutorial == false ||
			Singleton<TutorialsManager>.Instance.currentTutorial.healthEnabled ||
			Singleton<StateManager>.Instance.state != "INTRO")
		{
			Singleton<VarManager>.Instance.AddToVar<int>("Health", -1);
		}
	}
	void _HandleLoseLife(BaseEvent evt)
	{
	}
	
	/// <summary>
	/// Clears saves and resets every var except the six listed keys, then re-initialises the
	/// managers. It saves and resumes event handling only when debug unlock is off. BACK is
	/// dispatched twice.
	/// </summary>
	void _HandleResetStats(BaseEvent evt)
	{
		Singleton<SaveDataManager>.Instance.Clear();
		Singleton<SaveDataManager>.Instance.suspendEventHandling = true;
		Singleton<MissionManager>.Instance.ignoreWorldChange = true;
		List<string> exceptions = new List<string>()
		{
			"RESTORED_SAVE_DATA",
			"SELECTED_LANGUAGE",
			"DONT_ASK_FOR_RATE_AGAIN",
			"TIME_OF_RATE_REQUEST",
			"QUALITY_POPUP_SHOWN",
			"NOT_GENUINE_POPUP_SHOWN"
		};
		Singleton<VarManager>.Instance.Reset(exceptions);
		Singleton<MissionManager>.Instance.Reset();
		Singleton<WizardLevelManager>.Instance.Init();
		Singleton<HouseManager>.Instance.Init();
		Singleton<WardrobeManager>.Instance.Init();
		Singleton<StaffManager>.Instance.Init();
		Singleton<WorldSelectManager>.Instance.Reset();
		if(Singleton<SettingsManager>.Instance.debugFullUnlock == false)
		{
			Singleton<SaveDataManager>.Instance.Save();
			Singleton<SaveDataManager>.Instance.suspendEventHandling = false;
		}
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.BACK));
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.BACK));
	}
}
