/*
 * Configures analytics at startup. It creates a GameAnalyticsManager, gives it lists of parameters
 * and events to ignore, adds it to the AnalyticsManager and initializes that manager before
 * registering any event. Each registration maps a game event ID to an analytics event name and to
 * a parser array built by _GetParsers, which puts the per-event parsers ahead of the shared
 * _basicParsers. Several game events are registered more than once, so one game event can produce
 * several analytics events. For example, NORMAL_GAME_ENDED feeds Game:Tower and six Game:Tower:*
 * breakdowns.
 */
using System;
using UnityEngine;

public class InitAnalyticsCommand : AbstractCommand {
	/// <summary>
	/// Shared parsers added to every event's list. It must be assigned before the first _GetParsers
	/// call, which reads its Length.
	/// </summary>
	private IAnalyticsEventParser[] _basicParsers;

	public InitAnalyticsCommand() : base(null, null) {}

	public override void Execute() {
		GameAnalyticsManager gameAnalyticsManager = ZentaVel.CreateMonoBehaviourObject<GameAnalyticsManager>();
		// The ignore lists are set before the implementation is handed to AnalyticsManager.
		gameAnalyticsManager.ignoreParameters = new string[] {
			"DownDragsPerBrickRange",
			"TimeRange",
			"CoinsEarnedRange",
			"TrueCoinsEarnedRange",
			"TotalCoinsEarnedRange",
			"TowerHeightRange",
			"BricksInTowerRange",
			"Item"
		};
		gameAnalyticsManager.ignoreEvents = new string[] { "Market:Purchase" };
		Singleton<AnalyticsManager>.Instance.AddImplementation(gameAnalyticsManager);

		// Initialize runs after the implementation is added and before the first
		// RegisterAnalyticsEvent call.
		Singleton<AnalyticsManager>.Instance.Initialize();

		// An empty array, so each _GetParsers result holds only the per-event parsers.
		_basicParsers = new IAnalyticsEventParser[] {
		};

		// Mission completion is registered twice: once as Mission:GamesActive with a key/value
		// pair, and once under the bare Mission: name with the flag set to true.
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(MissionEvent.ANALYTICS_COMPLETED, "Mission:GamesActive", _GetParsers(
			new AnalyticsMissionEventParser("MissionId", "GamesActive", false),
			new AnalyticsParameterKeyValueParser("MissionId", "GamesActive", false))
		);

		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(MissionEvent.ANALYTICS_COMPLETED, "Mission:", _GetParsers(
				new AnalyticsMissionEventParser(string.Empty, "GamesActive", true)) );
		
		// Game end reports Game:WorldProgress with a Started parameter from the current world
		// level, plus GamesPlayed read from GamesPlayed_Total and checked against the value set
		// {"1"}.
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.END_GAME, "Game:WorldProgress", _GetParsers(
			new AnalyticsCurrentWorldLevelParser(string.Empty, string.Empty, "Started"),
			new AnalyticsParameterVarNameParser("GamesPlayed", "Started", "GamesPlayed_Total", true),
			new AnalyticsParameterValueSetParser("GamesPlayed", new string[] { "1" }, false, false))
		);

		// World-level completion is sent twice: as Completed progress, and as the number of games
		// played to finish that level.
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.WORLD_LEVEL_COMPLETED, "Game:WorldProgress", _GetParsers(
			new AnalyticsCurrentWorldLevelParser(string.Empty, string.Empty, "Completed"))
		);
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.WORLD_LEVEL_COMPLETED, "Game:WorldProgress:GamesPlayedToComplete", _GetParsers(
			new AnalyticsCurrentWorldLevelParser(string.Empty, string.Empty, "WorldLevel"),
			new AnalyticsParameterVarNameParser("GamesPlayed", "WorldLevel", "GamesPlayed_Total", true),
			new AnalyticsParameterKeyValueParser("WorldLevel", "GamesPlayed", false))
		);

		// Game:Tower carries the all-levels totals. The following registrations repeat each
		// measure keyed by WorldLevel.
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.NORMAL_GAME_ENDED, "Game:Tower", _GetParsers(
			new AnalyticsCurrentWorldLevelParser(string.Empty, string.Empty, "WorldLevel"),
			new AnalyticsEventVarParser("UndosUsed:All", "UndoUsed", false),
			new AnalyticsEventVarParser("Time:All", "TimePlayed", false),
			new AnalyticsEventVarParser("Height:All", "Score_MaxInGame", false),
			new AnalyticsEventVarParser("Mana:Used:All", "ManaUsed", false),
			new AnalyticsEventVarParser("Mana:Left:All", "Mana", false))
		);
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.NORMAL_GAME_ENDED, "Game:Tower:UndosUsed", _GetParsers(
			new AnalyticsCurrentWorldLevelParser(string.Empty, string.Empty, "WorldLevel"),
			new AnalyticsEventVarParser("UndosUsed", "UndoUsed", false),
			new AnalyticsParameterKeyValueParser("WorldLevel", "UndosUsed", false))
		);
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.NORMAL_GAME_ENDED, "Game:Tower:Height", _GetParsers(
			new AnalyticsCurrentWorldLevelParser(string.Empty, string.Empty, "WorldLevel"),
			new AnalyticsEventVarParser("Height", "Score_MaxInGame", false),
			new AnalyticsParameterKeyValueParser("WorldLevel", "Height", false))
		);
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.NORMAL_GAME_ENDED, "Game:Tower:Time", _GetParsers(
			new AnalyticsCurrentWorldLevelParser(string.Empty, string.Empty, "WorldLevel"),
			new AnalyticsEventVarParser("Time", "TimePlayed", false),
			new AnalyticsParameterKeyValueParser("WorldLevel", "Time", false))
		);
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.NORMAL_GAME_ENDED, "Game:Tower:Mana:Used", _GetParsers(
			new AnalyticsCurrentWorldLevelParser(string.Empty, string.Empty, "WorldLevel"),
			new AnalyticsEventVarParser("ManaUsed", "ManaUsed", false),
			new AnalyticsParameterKeyValueParser("WorldLevel", "ManaUsed", false))
		);
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.NORMAL_GAME_ENDED, "Game:Tower:Mana:Left", _GetParsers(
			new AnalyticsCurrentWorldLevelParser(string.Empty, string.Empty, "WorldLevel"),
			new AnalyticsEventVarParser("ManaLeft", "Mana", false),
			new AnalyticsParameterKeyValueParser("WorldLevel", "ManaLeft", false))
		);
		// Staff is paired with WorldLevel in both directions, so either one can serve as the key.
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.NORMAL_GAME_ENDED, "Game:Tower:Staff", _GetParsers(
			new AnalyticsCurrentWorldLevelParser(string.Empty, string.Empty, "WorldLevel"),
			new AnalyticsEventVarParser("Staff", "SelectedStaff", false),
			new AnalyticsParameterKeyValueParser("WorldLevel", "Staff", true),
			new AnalyticsParameterKeyValueParser("Staff", "WorldLevel", false))
		);

		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.POWERUP_USED, "Game:Powerup:Used", _GetParsers(
			new AnalyticsCurrentWorldLevelParser(string.Empty, string.Empty, "WorldLevel"),
			new AnalyticsEventDataVarNameParser(string.Empty, string.Empty, string.Empty, "PowerupIdLevel"),
			new AnalyticsParameterKeyValueParser("WorldLevel", "PowerupIdLevel", true),
			new AnalyticsParameterKeyValueParser("PowerupIdLevel", "WorldLevel", false))
		);

		// Menu opens are sent under a Market: prefix with a FirstTime parameter. The conditional
		// parser compares GamesPlayed_Total for first-time opens.
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(MenuEvent.MENU_OPENED, "Market:", _GetParsers(
			new AnalyticsEventDataParser(string.Empty, string.Empty, true),
			new AnalyticsEventDataVarNameParser(string.Empty, "FirstTime", "_FirstTime", string.Empty),
			new AnalyticsEventConditionalVarParser("FirstTime:GamesPlayed", "GamesPlayed_Total", "FirstTime", true, ComparisonType.EQUAL, false))
		);

		// Purchases carry currency and amount and are typed as Business events.
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(ShopEvent.PURCHASE, "Market:Purchase:", _GetParsers(
			new AnalyticsShopEventParser("currency", "amount"),
			new AnalyticsEventTypeParser("Business"))		
		);
		
		// With no arguments, params passes an empty array, so these events get only the basic
		// parsers.
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(MenuEvent.CAMERA_ROLL, "Share:CameraRoll", _GetParsers());
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(MenuEvent.SHARE_FACEBOOK, "Share:Facebook", _GetParsers());
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(MenuEvent.SHARE_TWITTER, "Share:Twitter", _GetParsers());
		
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(MenuEvent.WEBPAGE_OPENED, "External:Opened", _GetParsers(
			new AnalyticsEventDataParser("Webpage", string.Empty, false))
		);
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(MenuEvent.SHOW_GAMECENTER, "External:Opened:GameCenter", _GetParsers());

		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent("NOT_GENUINE_POPUP_SHOWN", "Game:NotGenuine", _GetParsers());

		// Shown and failed ads share one event name and are told apart by the data parser's value,
		// either Shown or the inherited FAILED.
		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.AD_SHOWN, "Ad:Interstitial", _GetParsers(
			new AnalyticsEventDataParser("Shown", string.Empty, false))
		);

		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.AD_FAILED, "Ad:Interstitial", _GetParsers(
			new AnalyticsEventDataParser(FAILED, string.Empty, false))
		);

		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.BANNER_AD_SHOWN, "Ad:Banner", _GetParsers(
			new AnalyticsEventDataParser("Shown", string.Empty, false))
		);

		Singleton<AnalyticsManager>.Instance.RegisterAnalyticsEvent(GameEvent.BANNER_AD_FAILED, "Ad:Banner", _GetParsers(
			new AnalyticsEventDataParser(FAILED, string.Empty, false))
		);
	}

	/// <summary>
	/// Returns a fresh array with the per-event parsers first and the basic parsers after them. For
	/// example, 3 parsers plus 0 basic gives a 3-element array, so no two registrations share an
	/// array.
	/// </summary>
	private IAnalyticsEventParser[] _GetParsers(params IAnalyticsEventParser[] parsers) {
		IAnalyticsEventParser[] allParsers = new IAnalyticsEventParser[parsers.Length + _basicParsers.Length];
		Array.Copy(parsers, allParsers, parsers.Length);
		Array.Copy(_basicParsers, 0, allParsers, parsers.Length, _basicParsers.Length);
		return allParsers;
	}
}
