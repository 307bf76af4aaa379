/// <summary>
/// Holds the keys that name the game's variables and stats. Each is a string constant whose text is
/// mostly a PascalCase form of the field name, while some keys, such as INSTANT_EXTRA_COINS and the
/// ad index keys, keep the field name as is. Being const, each value is inlined at every use, so
/// these keys can serve as switch case labels, unlike the static string fields of the event
/// classes. AVAILABLE_VALUES is a separate array of literal key texts; it is not built from the
/// constants, and some of its entries have no constant at all.
/// </summary>
public class VarName {
    /// <summary>
    /// Holds 42 key texts written as literals, not as references to the constants, so changing a
    /// constant's value does not update this array. The first 14 join a base key with a suffix; for
    /// example, HEIGHT plus _MaxInGame gives Height_MaxInGame. Height and Score also have a
    /// _MaxOverall entry, while the rest have only _MaxInGame and _NewMaxOverall. MUSIC_ON, SFX_ON
    /// and RateUs have no constant below. The field is static but not readonly, so any code can
    /// replace the array or its entries.
    /// </summary>
    public static string[] AVAILABLE_VALUES = new string[]{"Height_MaxInGame", "Height_NewMaxOverall", "Height_MaxOverall", "Score_MaxInGame", "Score_NewMaxOverall", "Score_MaxOverall", "BricksInTower_MaxInGame", "BricksInTower_NewMaxOverall", "Streak_MaxInGame", "Streak_NewMaxOverall", "Checkpoints_MaxInGame", "Checkpoints_NewMaxOverall", "CoinsEarned_MaxInGame", "CoinsEarned_NewMaxOverall", "BricksLeft", "NextBrick", "Health", "Coins", "CoinsEarned", "Zoom", "UpgradableLongBricks", "UpgradableMiniBase", "UpgradableStabilize", "UpgradableGoldenBricks", "Enemy", "EnemyIce", "EnemyInvisible", "EnemyLarge", "EnemyObstacle", "EnemySmall", "EnemySpeedUp", "TowerLevel", "ProhibitedInGameEventName", "AdditionalPowerupSlot", "PowerupsVisible", "PowerupAtStart", "MUSIC_ON", "SFX_ON", "LikedOnFacebook", "FollowedOnTwitter", "RateUs", "Mana"};

    public const string HEIGHT = "Height";

    public const string SCORE = "Score";

    public const string BRICKS_IN_TOWER = "BricksInTower";

    public const string TINY_BRICKS_IN_TOWER = "TinyBricksInTower";

    public const string LARGE_BRICKS_IN_TOWER = "LargeBricksInTower";

    public const string GOLDEN_BRICKS_IN_TOWER = "GoldenBricksInTower";

    public const string TINY_BRICKS_PLACED = "TinyBricksPlaced";

    public const string LARGE_BRICKS_PLACED = "LargeBricksPlaced";

    public const string GOLDEN_BRICKS_PLACED = "GoldenBricksPlaced";

    public const string STREAK = "Streak";

    public const string CHECKPOINTS = "Checkpoints";

    public const string COINS_EARNED = "CoinsEarned";

    public const string COINS_EARNED_FOR_LEVEL_UP = "CoinsEarnedForLevelUp";

    public const string COINS_SPENT = "CoinsSpent";

    public const string COINS_PURCHASED = "CoinsPurchased";

    /// <summary>
    /// The key text is CoinsEarnedInCheckpoins, so anything that matches this key by its literal
    /// text must use that exact spelling.
    /// </summary>
    public const string COINS_EARNED_IN_CHECKPOINT = "CoinsEarnedInCheckpoins";

    public const string CHECKPOINT_HEIGHT = "CheckpointHeight";

    public const string MAX_POWERUP_LEVEL_USED = "MaxPowerupLevelUsed";

    /// <summary>
    /// Stored as DiscaredBricks, so literal lookups must use that spelling rather than the field
    /// name's.
    /// </summary>
    public const string DISCARDED_BRICKS = "DiscaredBricks";

    public const string DROPPED_BRICKS = "DroppedBricks";

    public const string SPAWNED_BRICKS = "SpawnedBricks";

    public const string ROTATES = "Rotates";

    public const string TOWER_LEVEL = "TowerLevel";

    public const string CAMERA_HEIGHT = "CameraHeight";

    public const string CAMERA_OFFSET = "CameraOffset";

    public const string SELECTED_WORLD = "SelectedWorld";

    public const string UNLOCK_SHOWN = "UnlockShown";

    public const string BRICKS_LEFT = "BricksLeft";

    public const string NEXT_BRICK = "NextBrick";

    public const string MAX_HEALTH = "MaxHealth";

    public const string COINS = "Coins";

    public const string HEALTH = "Health";

    public const string MANA = "Mana";

    public const string MAX_MANA = "MaxMana";

    public const string MANA_USED = "ManaUsed";

    public const string UNDO_USED = "UndoUsed";

    public const string BRICK_DROP_SPEED = "BrickDropSpeed";

    public const string WIND_FORCE = "WindForce";

    public const string ENEMY_START_HEIGHT = "EnemyStartHeight";

    public const string ENEMY_HEIGHT_INCREASE_MIN = "EnemyHeightIncreaseMin";

    public const string ENEMY_HEIGHT_INCREASE_MAX = "EnemyHeightIncreaseMax";

    public const string ENEMY_BASE_LEVEL = "EnemyBaseLevel";

    /// <summary>
    /// The key text is BricksEarned, not a form of STARS_EARNED, so values saved through this
    /// constant sit under BricksEarned.
    /// </summary>
    public const string STARS_EARNED = "BricksEarned";

    public const string GAMES_PLAYED = "GamesPlayed";

    public const string TIME_PLAYED = "TimePlayed";

    public const string DROP_SPEED_SPEED_UP = "DropSpeedSpeedUp";

    /// <summary>
    /// This field and the other PascalCase-named ones, such as NotInGameEventActive, hold text
    /// equal to their own field names.
    /// </summary>
    public const string RotationAllowed = "RotationAllowed";

    public const string MoveHorizontallyAllowed = "MoveHorizontallyAllowed";

    public const string MoveDownAllowed = "MoveDownAllowed";

    public const string TUTORIALS_DONE = "TUTORIALS_DONE";

    public const string NotInGameEventActive = "NotInGameEventActive";

    public const string UPGRADABLE_LONG_BRICKS = "UpgradableLongBricks";

    public const string UPGRADABLE_MINI_BASE = "UpgradableMiniBase";

    public const string UPGRADABLE_STABILIZE = "UpgradableStabilize";

    /// <summary>
    /// The Slowdown, Health and Mana upgradable keys are not in AVAILABLE_VALUES, while the other
    /// four upgradable keys are.
    /// </summary>
    public const string UPGRADABLE_SLOWDOWN = "UpgradableSlowdown";

    public const string UPGRADABLE_GOLDEN_BRICKS = "UpgradableGoldenBricks";

    public const string UPGRADABLE_HEALTH = "UpgradableHealth";

    public const string UPGRADABLE_MANA = "UpgradableMana";

    /// <summary>
    /// The INSTANT_ keys use the field name itself as key text, as do TUTORIALS_DONE,
    /// GOLDEN_MULTIPLIER and most keys from PHYSICS_PAUSED on.
    /// </summary>
    public const string INSTANT_EXTRA_COINS = "INSTANT_EXTRA_COINS";

    public const string INSTANT_EXTRA_HEALTH = "INSTANT_EXTRA_HEALTH";

    public const string INSTANT_EXTRA_MANA = "INSTANT_EXTRA_MANA";

    public const string AdditionalHealth = "AdditionalHealth";

    public const string HeadStart = "HeadStart";

    public const string Zoom = "Zoom";

    public const string GOLDEN_MULTIPLIER = "GOLDEN_MULTIPLIER";

    public const string BRICK_WORTH = "BrickWorth";

    public const string ICE_BRICKS_TURNED_GOLD = "IceBricksTurnedGold";

    public const string MISSION_LEVEL = "MissionLevel";

    public const string ACTIVE_MISSION_1 = "ActiveMission1";

    public const string ACTIVE_MISSION_2 = "ActiveMission2";

    public const string ACTIVE_MISSION_3 = "ActiveMission3";

    public const string TOTAL_MISSION_VALUE = "TotalMissionValue";

    public const string TOTAL_LEVEL_VALUE = "TotalLevelValue";

    public const string MISSIONS_COMPLETED = "MissionsCompleted";

    public const string SELECTED_HOUSE = "SelectedHouse";

    public const string SELECTED_OUTFIT = "SelectedOutfit";

    public const string SELECTED_MASK = "SelectedMask";

    public const string SELECTED_HAT = "SelectedHat";

    public const string SELECTED_STAFF = "SelectedStaff";

    public const string POWERUPS_ACQUIRED = "PowerupsAcquired";

    public const string POWERUPS_UPGRADED = "PowerupsUpgraded";

    public const string POWERUPS_UPGRADED_TO_MAX = "PowerupsUpgradedToMax";

    public const string TOWERS_SHARED = "TowersShared";

    public const string LIKED_ON_FACEBOOK = "LikedOnFacebook";

    /// <summary>
    /// The field name spells TWITER with one t, but the key text is FollowedOnTwitter, which
    /// matches its AVAILABLE_VALUES entry.
    /// </summary>
    public const string FOLLOWED_ON_TWITER = "FollowedOnTwitter";

    public const string OBSTACLES_HIT = "ObstaclesHit";

    public const string ROOFS_ON_MINI_BASES = "RoofsOnMiniBases";

    public const string ENEMY = "Enemy";

    public const string ENEMY_SPEED_UP = "EnemySpeedUp";

    public const string ENEMY_ICE = "EnemyIce";

    public const string ENEMY_LARGE = "EnemyLarge";

    public const string ENEMY_SMALL = "EnemySmall";

    public const string ENEMY_INVISIBLE = "EnemyInvisible";

    /// <summary>
    /// EnemyWind is the only enemy key here that AVAILABLE_VALUES does not list.
    /// </summary>
    public const string ENEMY_WIND = "EnemyWind";

    public const string ENEMY_OBSTACLE = "EnemyObstacle";

    public const string PROHIBITED_IN_GAME_EVENT_NAME = "ProhibitedInGameEventName";

    public const string ADDITIONAL_POWERUP_SLOTS = "AdditionalPowerupSlot";

    public const string POWERUPS_VISIBLE = "PowerupsVisible";

    public const string POWERUP_AT_START = "PowerupAtStart";

    /// <summary>
    /// The text writes PowerUp with a capital U, unlike the Powerups keys above, so a literal must
    /// match it exactly.
    /// </summary>
    public const string POWERUP_BRICK_WAIT_REDUCTION_FACTOR = "PowerUpBrickWaitReductionFactor";

    public const string PHYSICS_PAUSED = "PHYSICS_PAUSED";

    public const string FLOATING_SPEED = "FLOATING_SPEED";

    public const string LAST_BOUGHT_POWERUP = "LastBoughtPowerUp";

    public const string PURCHASED_IAP = "PURCHASED_IAP";

    /// <summary>
    /// The leading underscore is only in the field name; the key text is Url.
    /// </summary>
    public const string _URL = "Url";

    public const string RESTORED_SAVE_DATA = "RESTORED_SAVE_DATA";

    public const string RESTORED_SAVE_DATA_WORLD_UNLOCK = "RESTORED_SAVE_DATA_WORLD_UNLOCK";

    public const string HIGH_QUALITY = "HIGH_QUALITY";

    public const string TIME_OF_RATE_REQUEST = "TIME_OF_RATE_REQUEST";

    public const string DONT_ASK_FOR_RATE_AGAIN = "DONT_ASK_FOR_RATE_AGAIN";

    public const string QUALITY_POPUP_SHOWN = "QUALITY_POPUP_SHOWN";

    public const string NOT_GENUINE_POPUP_SHOWN = "NOT_GENUINE_POPUP_SHOWN";

    public const string SHOW_AD_COUNTER = "SHOW_AD_COUNTER";

    public const string AD_IMPLEMENTATION_INDEX = "AD_IMPLEMENTATION_INDEX";

    public const string BANNER_AD_IMPLEMENTATION_INDEX = "BANNER_AD_IMPLEMENTATION_INDEX";

    public const string CROSS_PROMOTION_IMPLEMENTATION_INDEX = "CROSS_PROMOTION_IMPLEMENTATION_INDEX";

    public const string OFFER_WALL_IMPLEMENTATION_INDEX = "OFFER_WALL_IMPLEMENTATION_INDEX";
}
