/*
 * Registers the game's named variables with VarManager, each with a fixed type and starting value.
 * They are grouped by area: game and tower counters, general state, items, enemy, upgrades,
 * movement, missions, selections, achievements, powerups and assorted flags. Several names are
 * shared with the other commands: the shop items, the mission slots and the wardrobe's
 * RESTORED_SAVE_DATA check all use strings registered here. MaxMana reads SettingsManager while it
 * is being registered, and LanguageManager.InitVars is called before the last three string vars.
 */
using UnityEngine;

public class InitVarsCommand : AbstractCommand
{
	public InitVarsCommand() : base(null, null)
	{
	}
	
	public override void Execute()
	{
		// game
		Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>("Height", 0f));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("Score", 0));
		
		// tower
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("BricksInTower", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("TinyBricksInTower", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("LargeBricksInTower", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("GoldenBricksInTower", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("TinyBricksPlaced", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("LargeBricksPlaced", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("GoldenBricksPlaced", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("Streak", 0));		
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("Checkpoints", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("CoinsEarned", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("CoinsEarnedForLevelUp", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("CoinsEarnedInCheckpoins", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("CoinsSpent", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("CoinsPurchased", 0));
		Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>("CheckpointHeight", 0f));
		// MaxPowerupLevelUsed starts at -1 rather than 0, so a stored level of 0 stays
		// distinguishable from the start value.
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("MaxPowerupLevelUsed", -1));
		
		// general
		Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>("TimePlayed", 0f));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("DroppedBricks", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("DiscaredBricks", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("SpawnedBricks", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("Rotates", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("BricksLeft", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("NextBrick", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("TowerLevel", 0));
		Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>("CameraHeight", 0.0f));
		Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>("CameraOffset", 0.0f));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("GOLDEN_MULTIPLIER", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("BrickWorth", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("IceBricksTurnedGold", 0));
		// SelectedWorld starts as "WORLD_1", the id InitWorldsCommand gives the first world it
		// registers, the one world there registered without unlock targets.
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("SelectedWorld", "WORLD_1"));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("BricksEarned", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("GamesPlayed", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("MissionsCompleted", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("Zoom", 0));
		
		// item
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("Health", 0));		
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("Mana", 0));
		// MaxMana is the only var whose start value is not a literal; SettingsManager.startMana is
		// read once at this point, so SettingsManager has to be set up before this command runs,
		// and the value is passed as a copy.
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("MaxMana", Singleton<SettingsManager>.Instance.startMana));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("ManaUsed", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("UndoUsed", 0));
		
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("Coins", 0));
		
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("HeadStart", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("AdditionalHealth", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("MaxHealth", 0));
		Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>("DropSpeedSpeedUp", 0f));
		Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>("BrickDropSpeed", 0f));
		Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>("WindForce", 0f));
		
		// enemy
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("EnemyStartHeight", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("EnemyHeightIncreaseMin", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("EnemyHeightIncreaseMax", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("EnemyBaseLevel", 0));
		
		// upgrades
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("UpgradableLongBricks", -1));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("UpgradableStabilize", -1));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("UpgradableMiniBase", -1));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("UpgradableGoldenBricks", -1));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("UpgradableHealth", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("UpgradableMana", 0));
		
		// The three INSTANT_EXTRA vars start at 1, not at the zero used by the counters.
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("INSTANT_EXTRA_COINS", 1));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("INSTANT_EXTRA_MANA", 1));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("INSTANT_EXTRA_HEALTH", 1));
		
		// moving
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("MoveHorizontallyAllowed", 1));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("RotationAllowed", 1));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("MoveDownAllowed", 1));
		
		// missions
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("MissionLevel", 1));
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("ActiveMission1", string.Empty));
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("ActiveMission2", string.Empty));
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("ActiveMission3", string.Empty));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("TotalMissionValue", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("TotalLevelValue", 0));
		
		// selected
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("SelectedHouse", string.Empty));
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("SelectedOutfit", string.Empty));
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("SelectedHat", string.Empty));
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("SelectedMask", string.Empty));
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("SelectedStaff", string.Empty));
		
		// achievements
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("PowerupsAcquired", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("PowerupsUpgraded", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("PowerupsUpgradedToMax", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("TowersShared", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("ObstaclesHit", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("RoofsOnMiniBases", 0));
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("Enemy_End", 0));
		
		// in-game events
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("ProhibitedInGameEventName", string.Empty));
		
		//powerups
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>("AdditionalPowerupSlot", 0));
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>("PowerupsVisible", false));
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>("PowerupAtStart", false));
		Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>("PowerUpBrickWaitReductionFactor", 0f));
		
		//physics
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>("PHYSICS_PAUSED", false));
		
		//floating
		Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>("FLOATING_SPEED", 0f));
		
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>("LikedOnFacebook", false));
		
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>("FollowedOnTwitter", false));
		
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("LastBoughtPowerUp", string.Empty));
		
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>("PURCHASED_IAP", false));
		
		// RESTORED_SAVE_DATA starts false. InitWardrobeCommand's Dutch objective tests it for
		// true, and that objective gates the Dutch mask, outfit and hat.
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>("RESTORED_SAVE_DATA", false));
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("RESTORED_SAVE_DATA_WORLD_UNLOCK", string.Empty));
		
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool> ("QUALITY_POPUP_SHOWN", false));
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool> ("NOT_GENUINE_POPUP_SHOWN", false));
		
		// HIGH_QUALITY is the only bool registered here that starts true.
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>("HIGH_QUALITY", true));
		
		// LanguageManager.InitVars is called at this point, after every state var above is
		// registered and before the three link strings below.
		Singleton<LanguageManager>.Instance.InitVars();
		
		// The last three vars are plain strings holding links, registered the same way as the
		// state vars.
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("LikedOnFacebookUrl", "https://www.facebook.com/ExampleStudioPage"));
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("FollowedOnTwitterUrl", "https://twitter.com/examplestudiopage"));
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>("RateUsUrl", "https://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?type=Purple+Software&id={APP_ID}&mt=8&o=i"));
	}	
}
