/*
 * Fills a ResourceManager registry with string keys, each paired with a slash-separated asset
 * path. The keys cover menu rows, icons, enemies, effects, houses, wizard cosmetics and tutorial
 * pieces. The command takes no input and returns nothing: all its work happens in one run of
 * Execute, which makes one RegisterResource call per line on Singleton<ResourceManager>.Instance.
 * Some keys are built by string concatenation, and code that looks them up has to produce the same
 * strings. Several keys share one path, so keys and paths are not one-to-one.
 */
using SimpleFramework;
using UnityEngine;

public class InitResourcesCommand : AbstractCommand
{
	/// <summary>
	/// Passes null for both parameters of the AbstractCommand base constructor. The body is empty
	/// and Execute reads no fields, so constructing the command has no other effect here.
	/// </summary>
	public InitResourcesCommand() : base(null, null) {}

	/// <summary>
	/// Registers every pair in source order, with no branching, loops or return value. Changing a
	/// path changes what an existing key points to. Changing a key changes the string that code
	/// looking up that resource must ask for, so keys are the part to keep stable.
	/// </summary>
	public override void Execute()
	{
		// SHOP
		Singleton<ResourceManager>.Instance.RegisterResource("SHOP_SPACER", "Menu/Shop/ShopSpacer");
		// Two upgradable row kinds and one selectable buy row. "UpgradableMana" is a row key of
		// its own; "UpgradableMana_ICON" further down is the same string with "_ICON" appended.
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableShopItem", "Menu/Shop/ShopListItemUpgradable");
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableMana", "Menu/Shop/ShopListItemUpgradableMana");
		Singleton<ResourceManager>.Instance.RegisterResource("SelectableBuyShopItem", "Menu/Shop/ShopListItemSelectable");
		// Eight divider keys follow one pattern: a colour plus "Divider", with Slim and Large
		// variants for red only. Each key matches its file name under Menu/Dividers.
		Singleton<ResourceManager>.Instance.RegisterResource("GreenDivider", "Menu/Dividers/GreenDivider");
		Singleton<ResourceManager>.Instance.RegisterResource("RedDivider", "Menu/Dividers/RedDivider");
		Singleton<ResourceManager>.Instance.RegisterResource("RedSlimDivider", "Menu/Dividers/RedSlimDivider");
		Singleton<ResourceManager>.Instance.RegisterResource("RedLargeDivider", "Menu/Dividers/RedLargeDivider");
		Singleton<ResourceManager>.Instance.RegisterResource("OrangeDivider", "Menu/Dividers/OrangeDivider");
		Singleton<ResourceManager>.Instance.RegisterResource("YellowDivider", "Menu/Dividers/YellowDivider");
		Singleton<ResourceManager>.Instance.RegisterResource("BlueDivider", "Menu/Dividers/BlueDivider");
		Singleton<ResourceManager>.Instance.RegisterResource("BlackDivider", "Menu/Dividers/BlackDivider");
		Singleton<ResourceManager>.Instance.RegisterResource("SubMenuWithScrollbar", "Menu/SubMenuWithScrollbar");
		Singleton<ResourceManager>.Instance.RegisterResource("TextItem", "Menu/Text/TextItem");
		Singleton<ResourceManager>.Instance.RegisterResource("ColoredTextItem", "Menu/Text/ColoredTextItem");

		
		// MISSION
		Singleton<ResourceManager>.Instance.RegisterResource("ActiveMission", "Menu/MissionItem");
		Singleton<ResourceManager>.Instance.RegisterResource("NoActiveMissions", "Menu/NoActiveMissionsItem");

		// DIPLOMA
		Singleton<ResourceManager>.Instance.RegisterResource("BricksEarned", "Menu/Diploma/Diploma");
		
		// LEADERBOARD
		Singleton<ResourceManager>.Instance.RegisterResource("LeaderboardItem", "Menu/Leaderboard/LeaderboardItem");
		// The leaderboard group has item, spinner, container, bottom and top keys, plus
		// "GameCenterButton". That key is spelled differently from the "Gamecenter" and
		// "Gamecenter_ICON" keys below, with a capital C and a "Button" suffix, so it is a
		// separate string.
		Singleton<ResourceManager>.Instance.RegisterResource("LeaderboardSpinner", "Menu/Leaderboard/LeaderboardSpinner");
		Singleton<ResourceManager>.Instance.RegisterResource("Leaderboard", "Menu/Leaderboard/Leaderboard");
		Singleton<ResourceManager>.Instance.RegisterResource("LeaderboardBottom", "Menu/Leaderboard/LeaderboardBottom");
		Singleton<ResourceManager>.Instance.RegisterResource("LeaderboardTop", "Menu/Leaderboard/LeaderboardTop");
		Singleton<ResourceManager>.Instance.RegisterResource("GameCenterButton", "Menu/Leaderboard/GameCenterButton");
		
		// STATISTICS
		Singleton<ResourceManager>.Instance.RegisterResource("StatisticsItem", "Menu/Statistics/StatisticsItem");
		Singleton<ResourceManager>.Instance.RegisterResource("StatisticsTop", "Menu/Statistics/StatisticsTop");
		Singleton<ResourceManager>.Instance.RegisterResource("StatisticsBottom", "Menu/Statistics/StatisticsBottom");
		// The key uses a Statistics prefix while the file is named ShopItemReset, so key and file
		// name differ. RESET_ICON further down is a separate key.
		Singleton<ResourceManager>.Instance.RegisterResource("StatisticsReset", "Menu/Statistics/ShopItemReset");
		
		// LANGUAGE
		Singleton<ResourceManager>.Instance.RegisterResource("SelectLanguage", "Menu/Language/ShopItemLanguage");
		
		// FB/ Twitter
		Singleton<ResourceManager>.Instance.RegisterResource("Facebook", "Menu/DranoTro/ShopItemFacebook");
		// Four social and rating row keys: Facebook, Twitter, Gamecenter and RateUs. Each has an
		// icon key below made by appending "_ICON", for example "Twitter" + "_ICON" gives
		// "Twitter_ICON".
		Singleton<ResourceManager>.Instance.RegisterResource("Twitter", "Menu/DranoTro/ShopItemTwitter");
		Singleton<ResourceManager>.Instance.RegisterResource("Gamecenter", "Menu/DranoTro/ShopItemGameCenter");
		Singleton<ResourceManager>.Instance.RegisterResource("RateUs", "Menu/DranoTro/ShopItemRateUs");
		
		// QUALITY
		Singleton<ResourceManager>.Instance.RegisterResource("Quality", "Menu/Settings/ShopItemQuality");
		
		// WORLD
		Singleton<ResourceManager>.Instance.RegisterResource("WorldItemList", "Menu/World/WorldItemList");
		// The world menu group has three keys, each the same as its file name under Menu/World.
		Singleton<ResourceManager>.Instance.RegisterResource("WorldUnlockItem", "Menu/World/WorldUnlockItem");
		Singleton<ResourceManager>.Instance.RegisterResource("WorldScoreBoard", "Menu/World/WorldScoreBoard");
		
		// SHOP_LIST sits outside the SHOP group above, but its path uses the same Menu/Shop
		// folder.
		Singleton<ResourceManager>.Instance.RegisterResource("SHOP_LIST", "Menu/Shop/ShopListRenderer");
		// Six power-up icon keys are an upgrade name plus "_ICON". Only UpgradableMana_ICON
		// matches a row key registered above. Health and Mana get icons here but have no button
		// keys further down.
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableStabilize_ICON", "Icon/StabilizeIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableLongBricks_ICON", "Icon/LongBrickIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableMiniBase_ICON", "Icon/MiniBaseIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableGoldenBricks_ICON", "Icon/GoldenBrickIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableHealth_ICON", "Icon/ExtraLifeIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableMana_ICON", "Icon/ManaIcon");
		
		// The key is MISSION_ICON but the file is AchievementIcon; code that looks it up uses the
		// key.
		Singleton<ResourceManager>.Instance.RegisterResource("MISSION_ICON", "Icon/AchievementIcon");
		
		// Seven outfit icon keys have the form OUTFIT_<name>_ICON. The same seven names appear
		// later as OUTFIT_<name>_ANIMATION, so swapping the suffix turns one key into the other.
		// The LEGENDARY icon points to a file named with "Gold".
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_DEFAULT_ICON", "Icon/Outfits/OutfitDefaultIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_FEMALE_ICON", "Icon/Outfits/OutfitFemaleIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_DUTCH_ICON", "Icon/Outfits/OutfitDutchIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_PRO_ICON", "Icon/Outfits/OutfitProIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_LEPRECHAUN_ICON", "Icon/Outfits/OutfitLeprechaunIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_SMOKING_ICON", "Icon/Outfits/OutfitSmokingIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_LEGENDARY_ICON", "Icon/Outfits/OutfitGoldIcon");
		
		// NONE_ICON has no HAT_ prefix and no animation counterpart. After it come eight hat icon
		// keys: seven start with HAT_ and GRADUATION_ICON does not. Each has an _ANIMATION key
		// below, and GRADUATION_ANIMATION likewise has no HAT_ prefix.
		Singleton<ResourceManager>.Instance.RegisterResource("NONE_ICON", "Icon/IconNone");
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_FEMALE_ICON", "Icon/Hats/HatFemaleIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_DUTCH_ICON", "Icon/Hats/HatDutchIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_POINTY_ORANGE_ICON", "Icon/Hats/HatPointyOrangeIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_PRO_ICON", "Icon/Hats/HatProIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_LEPRECHAUN_ICON", "Icon/Hats/HatLeprechaunIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_SMOKING_ICON", "Icon/Hats/HatSmokingIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("GRADUATION_ICON", "Icon/Hats/HatGraduationIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_LEGENDARY_ICON", "Icon/Hats/HatGoldIcon");
		
		// Seven mask icon keys mirror the seven mask animation keys further down.
		// MASK_DEFAULT_ICON points to MaskBasicIcon and MASK_LEGENDARY_ICON points to
		// MaskGoldIcon.
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_DEFAULT_ICON", "Icon/Masks/MaskBasicIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_FEMALE_ICON", "Icon/Masks/MaskFemaleIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_DUTCH_ICON", "Icon/Masks/MaskDutchIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_PRO_ICON", "Icon/Masks/MaskProIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_LEPRECHAUN_ICON", "Icon/Masks/MaskLeprechaunIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_SMOKING_ICON", "Icon/Masks/MaskSmokingIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_LEGENDARY_ICON", "Icon/Masks/MaskGoldIcon");
		
		// Ten staff icon keys, each with a matching _ANIMATION key further down. The animation
		// group also has an eleventh key, STAFF_BEGGAR_ANIMATION, which has no icon key here.
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_DEFAULT_ICON", "Icon/Staffs/StaffDefaultIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_MAGICIAN_ICON", "Icon/Staffs/StaffMagicianIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_EYE_OF_THE_FROG_ICON", "Icon/Staffs/StaffEyeOfTheFrogIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_IVORY_ICON", "Icon/Staffs/StaffIvoryIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_OF_THE_FLASH_ICON", "Icon/Staffs/StaffOfTheFlashIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_CANDY_CANE_ICON", "Icon/Staffs/StaffCandyCaneIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_LARGE_ICON", "Icon/Staffs/StaffLargeIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_TINY_ICON", "Icon/Staffs/StaffTinyIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_BLIND_MANS_STICK_ICON", "Icon/Staffs/StaffBlindMansStickIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_FEATHERED_ICON", "Icon/Staffs/StaffFeatheredIcon");

		Singleton<ResourceManager>.Instance.RegisterResource("Facebook_ICON", "Icon/DranoTro/FacebookIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("Twitter_ICON", "Icon/DranoTro/TwitterIcon");
		// The key Gamecenter_ICON points to a file named PlayStoreIcon. Which key a caller uses is
		// decided by the key string, not by the file name.
		Singleton<ResourceManager>.Instance.RegisterResource("Gamecenter_ICON", "Icon/DranoTro/PlayStoreIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("RateUs_ICON", "Icon/DranoTro/RateUsIcon");
		
		// Each language icon key is a two-letter ISO 639-1 code plus "_ICON", for seven codes: en,
		// nl, de, it, fr, es and pt. For example, "de" gives "de_ICON", whose file LanguageDEIcon
		// uses the same code in upper case.
		Singleton<ResourceManager>.Instance.RegisterResource("en_ICON", "Icon/Language/LanguageENIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("nl_ICON", "Icon/Language/LanguageNLIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("de_ICON", "Icon/Language/LanguageDEIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("it_ICON", "Icon/Language/LanguageITIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("fr_ICON", "Icon/Language/LanguageFRIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("es_ICON", "Icon/Language/LanguageESIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("pt_ICON", "Icon/Language/LanguagePTIcon");
		
		// LOCKED_ICON and RESET_ICON sit outside any named group and have no row or animation key
		// built from them.
		Singleton<ResourceManager>.Instance.RegisterResource("LOCKED_ICON", "Icon/LockedIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("RESET_ICON", "Icon/ResetIcon");
		
		// ENEMIES
		Singleton<ResourceManager>.Instance.RegisterResource("EnemySpeedUp", "Game/Enemy/EnemySpeedUp");
		// Five enemy keys use the "Enemy" prefix in mixed case. BIRD is upper case and has no
		// event key below.
		Singleton<ResourceManager>.Instance.RegisterResource("EnemyIce", "Game/Enemy/EnemyIce");
		Singleton<ResourceManager>.Instance.RegisterResource("EnemyLarge", "Game/Enemy/EnemyLarge");
		Singleton<ResourceManager>.Instance.RegisterResource("EnemyObstacle", "Game/Enemy/EnemyObstacle");
		Singleton<ResourceManager>.Instance.RegisterResource("EnemyInvisible", "Game/Enemy/EnemyInvisible");
		Singleton<ResourceManager>.Instance.RegisterResource("BIRD", "Game/Enemy/Bird");
		
		// Each event key is an enemy key with "EVENT_NAME" appended and no separator. For example,
		// "EnemyIce" + "EVENT_NAME" gives "EnemyIceEVENT_NAME", which points to IceAge. Each of
		// the five Enemy-prefixed keys above has exactly one.
		Singleton<ResourceManager>.Instance.RegisterResource("EnemySpeedUpEVENT_NAME", "Game/InGameEvents/SpeedUp");
		Singleton<ResourceManager>.Instance.RegisterResource("EnemyIceEVENT_NAME", "Game/InGameEvents/IceAge");
		Singleton<ResourceManager>.Instance.RegisterResource("EnemyLargeEVENT_NAME", "Game/InGameEvents/LargeBrick");
		Singleton<ResourceManager>.Instance.RegisterResource("EnemyObstacleEVENT_NAME", "Game/InGameEvents/Obstacle");
		Singleton<ResourceManager>.Instance.RegisterResource("EnemyInvisibleEVENT_NAME", "Game/InGameEvents/InvisibleBrick");
		
		// Two keys for the popup cloud background, told apart only by the "_LOW_QUALITY" suffix,
		// and each points to its own file.
		Singleton<ResourceManager>.Instance.RegisterResource("POPUP_BACKGROUND_CLOUDS", "Popup/PopupBackgroundClouds");
		Singleton<ResourceManager>.Instance.RegisterResource("POPUP_BACKGROUND_CLOUDS_LOW_QUALITY", "Popup/PopupBackgroundCloudsLowQuality");
		Singleton<ResourceManager>.Instance.RegisterResource("POOF", "Game/Poof");
		Singleton<ResourceManager>.Instance.RegisterResource("DANGER_LABEL", "Game/DangerLabel");
		Singleton<ResourceManager>.Instance.RegisterResource("FRIEND_SCORE_MARKER", "Game/FriendScoreMarker");
		Singleton<ResourceManager>.Instance.RegisterResource("BREEZE", "Game/Breeze");
		Singleton<ResourceManager>.Instance.RegisterResource("BIRD_HIT_PARTICLE", "Game/BirdHitParticle");
		Singleton<ResourceManager>.Instance.RegisterResource("BIRD_TAP_PARTICLE", "Game/BirdTapParticle");
		Singleton<ResourceManager>.Instance.RegisterResource("UNDO_PARTICLE", "Game/UndoParticle");
		
		// POWER-UP
		Singleton<ResourceManager>.Instance.RegisterResource("FLOATING_POWER_UP", "Game/Powerups/FloatingPowerUp");
		Singleton<ResourceManager>.Instance.RegisterResource("POWERUP_TRAIL_PARTICLE", "Game/PowerupTrailParticle");
		// "MINI_BASE" + 0 is string concatenation, so this key is "MINI_BASE0". The key index
		// starts at 0 while the file names start at 1, so index n points to MiniBaseLevel(n+1): 0
		// to Level1, 1 to Level2, 2 to Level3.
		Singleton<ResourceManager>.Instance.RegisterResource("MINI_BASE" + 0, "Game/Powerups/MiniBases/MiniBaseLevel1");
		Singleton<ResourceManager>.Instance.RegisterResource("MINI_BASE" + 1, "Game/Powerups/MiniBases/MiniBaseLevel2");
		Singleton<ResourceManager>.Instance.RegisterResource("MINI_BASE" + 2, "Game/Powerups/MiniBases/MiniBaseLevel3");
		// Index 3 also points to MiniBaseLevel3, so MINI_BASE2 and MINI_BASE3 resolve to the same
		// path. No Level4 path is registered.
		Singleton<ResourceManager>.Instance.RegisterResource("MINI_BASE" + 3, "Game/Powerups/MiniBases/MiniBaseLevel3");
		Singleton<ResourceManager>.Instance.RegisterResource("MINI_BASE_PLANT", "Game/Powerups/MiniBasePlant");
		Singleton<ResourceManager>.Instance.RegisterResource("LIGHTNING", "Game/Lightning");
		
		// COIN
		Singleton<ResourceManager>.Instance.RegisterResource("COIN", "Game/Coin");
		
		// SMALL EFFECT
		Singleton<ResourceManager>.Instance.RegisterResource("SUN_RAYS", "Game/SunRays");
		Singleton<ResourceManager>.Instance.RegisterResource("SUN_RAY", "Game/SunRay");
		Singleton<ResourceManager>.Instance.RegisterResource("LIFE_LOST_CROSS", "Game/LifeLostCross");
		Singleton<ResourceManager>.Instance.RegisterResource("CHECKPOINT_DIAMOND", "Game/CheckpointDiamond");
		Singleton<ResourceManager>.Instance.RegisterResource("FIREWORKS", "Game/FireworksParticle");
		// "Mana" and "Health" are different strings from UpgradableMana, UpgradableHealth_ICON and
		// the INSTANT_EXTRA_*_IN_GAME keys, so each is its own entry.
		Singleton<ResourceManager>.Instance.RegisterResource("Mana", "Game/Mana");
		Singleton<ResourceManager>.Instance.RegisterResource("Health", "Game/Health");
		Singleton<ResourceManager>.Instance.RegisterResource("CAST_BLAST_EFFECT", "Game/CastBlastEffect");
		Singleton<ResourceManager>.Instance.RegisterResource("CAST_BLAST", "Game/CastBlast");
		// CAMERA_FLASH is listed with the game effects, but its path is under GUI rather than
		// Game.
		Singleton<ResourceManager>.Instance.RegisterResource("CAMERA_FLASH", "GUI/CameraFlash");
		
		// POOFS
		Singleton<ResourceManager>.Instance.RegisterResource("BRICK_PLACED_POOF_1", "Game/SmallPoofVar01");
		// The four placement poof keys are numbered 1 to 4, unlike MINI_BASE, which starts at 0. A
		// key built from a number for this group must use 1 to 4 to match.
		Singleton<ResourceManager>.Instance.RegisterResource("BRICK_PLACED_POOF_2", "Game/SmallPoofVar02");
		Singleton<ResourceManager>.Instance.RegisterResource("BRICK_PLACED_POOF_3", "Game/SmallPoofVar03");
		Singleton<ResourceManager>.Instance.RegisterResource("BRICK_PLACED_POOF_4", "Game/SmallPoofVar04");
		
		// BEANSTALK
		Singleton<ResourceManager>.Instance.RegisterResource("BEANSTALK_PART_HORIZONTAL", "Game/Beanstalk/BeanstalkHorizontal");
		// Four beanstalk piece keys: horizontal, vertical, inner corner and outer corner.
		Singleton<ResourceManager>.Instance.RegisterResource("BEANSTALK_PART_VERTICAL", "Game/Beanstalk/BeanstalkVertical");
		Singleton<ResourceManager>.Instance.RegisterResource("BEANSTALK_PART_CORNER_IN", "Game/Beanstalk/BeanstalkCornerIn");
		Singleton<ResourceManager>.Instance.RegisterResource("BEANSTALK_PART_CORNER_OUT", "Game/Beanstalk/BeanstalkCornerOut");
		
		// MENU ITEMS
		Singleton<ResourceManager>.Instance.RegisterResource("STAR", "Menu/Star");
		Singleton<ResourceManager>.Instance.RegisterResource("STAR_POOF", "Menu/StarPoof");
		Singleton<ResourceManager>.Instance.RegisterResource("STAR_PARTICLE", "Menu/StarParticle");
		Singleton<ResourceManager>.Instance.RegisterResource("STAR_PARTICLE_DIPLOMA", "Menu/StarParticleDiploma");
		Singleton<ResourceManager>.Instance.RegisterResource("MISSION_COMPLETED", "Menu/MissionCompleted");
		
		// DIPLOMA BACKGROUNDS
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDLEVEL_1", "Menu/Diploma/DiplomaBackground1");
		// LEVEL_1 to LEVEL_8 point to DiplomaBackground1 to DiplomaBackground8 in the same order.
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDLEVEL_2", "Menu/Diploma/DiplomaBackground2");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDLEVEL_3", "Menu/Diploma/DiplomaBackground3");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDLEVEL_4", "Menu/Diploma/DiplomaBackground4");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDLEVEL_5", "Menu/Diploma/DiplomaBackground5");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDLEVEL_6", "Menu/Diploma/DiplomaBackground6");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDLEVEL_7", "Menu/Diploma/DiplomaBackground7");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDLEVEL_8", "Menu/Diploma/DiplomaBackground8");
		// The LOOP key takes the ninth background file, which has no numbered LEVEL key of its
		// own.
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDLEVEL_LOOP", "Menu/Diploma/DiplomaBackground9");
		
		// WORLD_n_1 for n from 1 to 6 reuses DiplomaBackground n, the same files as LEVEL_n. For
		// example, DIPLOMA_BACKGROUNDWORLD_3_1 and DIPLOMA_BACKGROUNDLEVEL_3 both resolve to
		// DiplomaBackground3.
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDWORLD_1_1", "Menu/Diploma/DiplomaBackground1");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDWORLD_2_1", "Menu/Diploma/DiplomaBackground2");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDWORLD_3_1", "Menu/Diploma/DiplomaBackground3");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDWORLD_4_1", "Menu/Diploma/DiplomaBackground4");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDWORLD_5_1", "Menu/Diploma/DiplomaBackground5");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDWORLD_6_1", "Menu/Diploma/DiplomaBackground6");
		
		// WORLD_n_2 for n from 1 to 5 all point to DiplomaBackground9, the same file LEVEL_LOOP
		// uses. No WORLD_6_2 key is registered, so world 6 has only a _1 entry.
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDWORLD_1_2", "Menu/Diploma/DiplomaBackground9");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDWORLD_2_2", "Menu/Diploma/DiplomaBackground9");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDWORLD_3_2", "Menu/Diploma/DiplomaBackground9");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDWORLD_4_2", "Menu/Diploma/DiplomaBackground9");
		Singleton<ResourceManager>.Instance.RegisterResource("DIPLOMA_BACKGROUNDWORLD_5_2", "Menu/Diploma/DiplomaBackground9");
		
		
		// IN GAME MESSAGES
		Singleton<ResourceManager>.Instance.RegisterResource("BASK_MESSAGE", "GUI/BaskMessage");
		Singleton<ResourceManager>.Instance.RegisterResource("START_MESSAGE_PANEL", "GUI/StartMessagePanel");
		Singleton<ResourceManager>.Instance.RegisterResource("DRIFTING_MESSAGE_PANEL", "GUI/DriftingMessagePanel");
		Singleton<ResourceManager>.Instance.RegisterResource("CHECKPOINT_MESSAGE_PANEL", "GUI/CheckpointMessagePanel");
		Singleton<ResourceManager>.Instance.RegisterResource("TEXT_BUBBLE_ENEMY", "GUI/TextBubbleEnemy");
		Singleton<ResourceManager>.Instance.RegisterResource("MANA_FILL", "GUI/ManaFill");
		
		// POWER_UP BUTTONS
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableGoldenBricks" + PowerUp._BUTTON, "GUI/PowerUps/GoldenBricksButton");
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableLongBricks" + PowerUp._BUTTON, "GUI/PowerUps/LongBricksButton");
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableMiniBase" + PowerUp._BUTTON, "GUI/PowerUps/MiniBaseButton");
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableStabilize" + PowerUp._BUTTON, "GUI/PowerUps/StabilizeButton");
		// GOLDEN_MULTIPLIER is a plain key with no suffix built from PowerUp.
		Singleton<ResourceManager>.Instance.RegisterResource("GOLDEN_MULTIPLIER", "GUI/GoldenMultiplier");
		
		// HOUSES
		Singleton<ResourceManager>.Instance.RegisterResource("BUNGALOW", "Game/Houses/Bungalow");
		// Seven house keys are registered here. Six of them get a roof key below; RAINBOW_PART
		// does not.
		Singleton<ResourceManager>.Instance.RegisterResource("CASTLE", "Game/Houses/Castle");
		Singleton<ResourceManager>.Instance.RegisterResource("MINISTRY", "Game/Houses/Ministry");
		Singleton<ResourceManager>.Instance.RegisterResource("RUINS", "Game/Houses/Ruins");
		Singleton<ResourceManager>.Instance.RegisterResource("POT_OF_GOLD", "Game/Houses/PotOfGold");
		Singleton<ResourceManager>.Instance.RegisterResource("RAINBOW_PART", "Game/Houses/RainbowPart");
		Singleton<ResourceManager>.Instance.RegisterResource("CLOUD_CASTLE", "Game/Houses/CloudCastle");
		
		//HOUSES ROOF
		Singleton<ResourceManager>.Instance.RegisterResource("BUNGALOW_ROOF", "Game/Roofs/RoofPointyRed");
		// Each roof key is a house key plus "_ROOF". For example, "CASTLE" + "_ROOF" gives
		// CASTLE_ROOF, which points to RoofCastle. BUNGALOW_ROOF points to RoofPointyRed, a file
		// not named after the house.
		Singleton<ResourceManager>.Instance.RegisterResource("CASTLE_ROOF", "Game/Roofs/RoofCastle");
		Singleton<ResourceManager>.Instance.RegisterResource("MINISTRY_ROOF", "Game/Roofs/RoofMinistry");
		Singleton<ResourceManager>.Instance.RegisterResource("RUINS_ROOF", "Game/Roofs/RoofRuins");
		Singleton<ResourceManager>.Instance.RegisterResource("POT_OF_GOLD_ROOF", "Game/Roofs/RoofPotOfGold");
		Singleton<ResourceManager>.Instance.RegisterResource("CLOUD_CASTLE_ROOF", "Game/Roofs/RoofCloudCastle");
		
		// IN GAME WIZARD OUTFIT
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_DEFAULT_ANIMATION", "Game/Wizard/Outfits/OutfitDefaultAnimationCollection");
		// The seven outfit animation keys use the same names as the outfit icon keys, ending in
		// "_ANIMATION" instead of "_ICON".
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_FEMALE_ANIMATION", "Game/Wizard/Outfits/OutfitFemaleAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_DUTCH_ANIMATION", "Game/Wizard/Outfits/OutfitDutchAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_PRO_ANIMATION", "Game/Wizard/Outfits/OutfitProAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_LEPRECHAUN_ANIMATION", "Game/Wizard/Outfits/OutfitLeprechaunAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_SMOKING_ANIMATION", "Game/Wizard/Outfits/OutfitSmokingAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("OUTFIT_LEGENDARY_ANIMATION", "Game/Wizard/Outfits/OutfitLegendaryAnimationCollection");
		
		// IN GAME WIZARD HATS
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_POINTY_ORANGE_ANIMATION", "Game/Wizard/Hats/HatPointyOrangeAnimationCollection");
		// The eight hat animation keys match the eight hat icon keys by name, with GRADUATION
		// again lacking the HAT_ prefix.
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_FEMALE_ANIMATION", "Game/Wizard/Hats/HatFemaleAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_DUTCH_ANIMATION", "Game/Wizard/Hats/HatDutchAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_PRO_ANIMATION", "Game/Wizard/Hats/HatProAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_LEPRECHAUN_ANIMATION", "Game/Wizard/Hats/HatLeprechaunAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_SMOKING_ANIMATION", "Game/Wizard/Hats/HatSmokingAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("GRADUATION_ANIMATION", "Game/Wizard/Hats/HatGraduationAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("HAT_LEGENDARY_ANIMATION", "Game/Wizard/Hats/HatLegendaryAnimationCollection");
		
		// IN GAME WIZARD MASKS
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_DEFAULT_ANIMATION", "Game/Wizard/Masks/MaskDefaultAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_FEMALE_ANIMATION", "Game/Wizard/Masks/MaskFemaleAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_DUTCH_ANIMATION", "Game/Wizard/Masks/MaskDutchAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_PRO_ANIMATION", "Game/Wizard/Masks/MaskProAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_LEPRECHAUN_ANIMATION", "Game/Wizard/Masks/MaskLeprechaunAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_SMOKING_ANIMATION", "Game/Wizard/Masks/MaskSmokingAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("MASK_LEGENDARY_ANIMATION", "Game/Wizard/Masks/MaskLegendaryAnimationCollection");
		
		// IN GAME WIZARD STAFFS
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_DEFAULT_ANIMATION", "Game/Wizard/Staffs/StaffDefaultAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_MAGICIAN_ANIMATION", "Game/Wizard/Staffs/StaffMagicianAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_EYE_OF_THE_FROG_ANIMATION", "Game/Wizard/Staffs/StaffEyeOfTheFrogAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_IVORY_ANIMATION", "Game/Wizard/Staffs/StaffIvoryAnimationCollection");
		// STAFF_BEGGAR_ANIMATION and STAFF_CANDY_CANE_ANIMATION both point to
		// StaffCandyCaneAnimationCollection, so the two keys resolve to one path.
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_BEGGAR_ANIMATION", "Game/Wizard/Staffs/StaffCandyCaneAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_OF_THE_FLASH_ANIMATION", "Game/Wizard/Staffs/StaffOfTheFlashAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_CANDY_CANE_ANIMATION", "Game/Wizard/Staffs/StaffCandyCaneAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_LARGE_ANIMATION", "Game/Wizard/Staffs/StaffLargeAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_TINY_ANIMATION", "Game/Wizard/Staffs/StaffTinyAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_BLIND_MANS_STICK_ANIMATION", "Game/Wizard/Staffs/StaffBlindMansStickAnimationCollection");
		Singleton<ResourceManager>.Instance.RegisterResource("STAFF_FEATHERED_ANIMATION", "Game/Wizard/Staffs/StaffFeatheredAnimationCollection");
		
		// IN GAME POWER-UP ICONS
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableStabilize_IN_GAME", "Game/Powerups/InGameStabilizeIcon");
		// Four in-game icon keys are an upgrade name plus "_IN_GAME". The mana and health ones use
		// the INSTANT_EXTRA_ prefix instead, so they cannot be built from UpgradableMana or
		// UpgradableHealth in the same way.
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableLongBricks_IN_GAME", "Game/Powerups/InGameLongBricksIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableMiniBase_IN_GAME", "Game/Powerups/InGameMiniBaseIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("UpgradableGoldenBricks_IN_GAME", "Game/Powerups/InGameGoldenBricksIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("INSTANT_EXTRA_MANA_IN_GAME", "Game/Powerups/InGameManaIcon");
		Singleton<ResourceManager>.Instance.RegisterResource("INSTANT_EXTRA_HEALTH_IN_GAME", "Game/Powerups/InGameExtraLifeIcon");
		
		// TUTORIAL
		Singleton<ResourceManager>.Instance.RegisterResource("TUTORIAL_EXPLANATION_PANEL", "Game/Tutorials/TutorialPanel");
		// The three tutorial keys are the last registrations Execute makes.
		Singleton<ResourceManager>.Instance.RegisterResource("TUTORIAL_WIZARD", "Game/Tutorials/TutorialWizard");
		Singleton<ResourceManager>.Instance.RegisterResource("TUTORIAL_DOTTED_LINE", "Game/Tutorials/TutorialDottedLine");
	}
}
