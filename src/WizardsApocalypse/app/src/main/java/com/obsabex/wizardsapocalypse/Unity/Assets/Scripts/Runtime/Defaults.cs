/*
 * Gathers the string names shared across the game: achievements, animations, audio, brick states,
 * hats, houses, in-app purchases, text keys, languages and levels. Each class holds only public
 * string constants. Callers name a value through its class, so the same identifier in two classes,
 * such as LEGENDARY or CLOUD_CASTLE, can hold different strings. Because these are const, each
 * value is copied into every use at compile time: changing a value changes what all users receive,
 * while renaming an identifier changes only the source. Most values repeat their identifier, but
 * several classes use lowercase or prefixed strings.
 */
using UnityEngine;

/// <summary>
/// Ten achievement names, two for each of worlds one to five; every value matches its identifier.
/// </summary>
public class AchievementName
{
	public const string COMPLETE_WORLD_1_1 = "COMPLETE_WORLD_1_1";
	public const string COMPLETE_WORLD_1_2 = "COMPLETE_WORLD_1_2";
	public const string COMPLETE_WORLD_2_1 = "COMPLETE_WORLD_2_1";
	public const string COMPLETE_WORLD_2_2 = "COMPLETE_WORLD_2_2";
	public const string COMPLETE_WORLD_3_1 = "COMPLETE_WORLD_3_1";
	public const string COMPLETE_WORLD_3_2 = "COMPLETE_WORLD_3_2";
	public const string COMPLETE_WORLD_4_1 = "COMPLETE_WORLD_4_1";
	public const string COMPLETE_WORLD_4_2 = "COMPLETE_WORLD_4_2";
	public const string COMPLETE_WORLD_5_1 = "COMPLETE_WORLD_5_1";
	public const string COMPLETE_WORLD_5_2 = "COMPLETE_WORLD_5_2";
}

/// <summary>
/// The values are lowercase camel-case, unlike the identifiers. Default string equality is case
/// sensitive, so "Hit" would not match HIT.
/// </summary>
public class AnimationName
{
	public const string HIT = "hit";
	public const string HIT_FROZEN = "hitFrozen";
	public const string HIT_GOLDEN = "hitGolden";
	public const string HIT_EMERALD = "hitEmerald";
	public const string HIT_RUBY = "hitRuby";
	public const string HIT_SAPHIRE = "hitSaphire";
	public const string FREEZE = "freeze";
}

/// <summary>
/// Audio keys in three groups marked by comments: two music tracks, sound effects, and speech
/// lines. Each value repeats its identifier. Some numbered suffixes skip values, for example enemy
/// casts 03, 06, 08, 10 and 12, so a key cannot be formed by counting up from one.
/// </summary>
public class AudioName
{
	//music
	public const string MUSIC_GAME = "MUSIC_GAME";
	public const string MUSIC_MENU = "MUSIC_MENU";

	//sfx
	public const string SFX_BRICK_PLACED = "SFX_BRICK_PLACED";
	public const string SFX_BRICK_PLACED_HEAVY = "SFX_BRICK_PLACED_HEAVY";
	public const string SFX_COIN_1 = "SFX_COIN_1";
	public const string SFX_COIN_2 = "SFX_COIN_2";
	public const string SFX_COIN_3 = "SFX_COIN_3";
	public const string SFX_COIN_4 = "SFX_COIN_4";
	public const string SFX_BRICK_LOSE = "SFX_BRICK_LOSE";
	public const string SFX_SPAWN = "SFX_SPAWN";
	public const string SFX_CAST_SPELL_LEVEL_1 = "SFX_CAST_SPELL_LEVEL_1";
	public const string SFX_CAST_SPELL_LEVEL_2 = "SFX_CAST_SPELL_LEVEL_2";
	/// <summary>
	/// Spells and lightning each have separate level 1 and level 2 keys.
	/// </summary>
	public const string SFX_CAST_LIGHTNING_LEVEL_1 = "SFX_CAST_LIGHTNING_LEVEL_1";
	public const string SFX_CAST_LIGHTNING_LEVEL_2 = "SFX_CAST_LIGHTNING_LEVEL_2";
	public const string SFX_PICKUP_SPELL = "SFX_PICKUP_SPELL";
	public const string SFX_SOLIDIFY = "SFX_SOLIDIFY";
	public const string SFX_ADD_LIFE = "SFX_ADD_LIFE";
	public const string SFX_FINISH_TOWER = "SFX_FINISH_TOWER";
	public const string SFX_DRUMROLL = "SFX_DRUMROLL";
	public const string SFX_PLACE_ROOF = "SFX_PLACE_ROOF";
	public const string SFX_SWOOSH = "SFX_SWOOSH";
	public const string SFX_COIN_LOOP = "SFX_COIN_LOOP";
	public const string SFX_DARK_MAGIC = "SFX_DARK_MAGIC";
	public const string SFX_RUMBLE = "SFX_RUMBLE";
	public const string SFX_BIRD_01 = "SFX_BIRD_01";
	public const string SFX_BIRD_02 = "SFX_BIRD_02";
	public const string SFX_ROTATE_BRICK = "SFX_ROTATE_BRICK";
	public const string SFX_DRAG_BRICK = "SFX_DRAG_BRICK";
	public const string SFX_SCORE_LOOP = "SFX_SCORE_LOOP";
	public const string SFX_SCORE_TAIL = "SFX_SCORE_TAIL";
	public const string SFX_PHOTO = "SFX_PHOTO";
	public const string SFX_START_GAME = "SFX_START_GAME";
	public const string SFX_FIREWORKS = "SFX_FIREWORKS";
	public const string SFX_UI_BUTTON_DOWN = "SFX_UI_BUTTON_DOWN";
	public const string SFX_UI_PURCHASE = "SFX_UI_PURCHASE";
	public const string SFX_UI_MISSION_COMPLETE = "SFX_UI_MISSION_COMPLETE";
	public const string SFX_UI_EARN_STAR = "SFX_UI_EARN_STAR";
	public const string SFX_UI_TAP = "SFX_UI_TAP";
	public const string SFX_UI_ERROR = "SFX_UI_ERROR";
	public const string SFX_UI_BEEP = "SFX_UI_BEEP";
	public const string SFX_EQUIP = "SFX_EQUIP";
	public const string SFX_MANA_DEPLETED = "SFX_MANA_DEPLETED";
	public const string SFX_MANA_REFILL = "SFX_MANA_REFILL";

	//speech
	public const string SPEECH_ENEMY_CAST_03 = "SPEECH_ENEMY_CAST_03";
	public const string SPEECH_ENEMY_CAST_06 = "SPEECH_ENEMY_CAST_06";
	public const string SPEECH_ENEMY_CAST_08 = "SPEECH_ENEMY_CAST_08";
	public const string SPEECH_ENEMY_CAST_10 = "SPEECH_ENEMY_CAST_10";
	public const string SPEECH_ENEMY_CAST_12 = "SPEECH_ENEMY_CAST_12";
	public const string SPEECH_ENEMY_INTRO_03 = "SPEECH_ENEMY_INTRO_03";
	public const string SPEECH_ENEMY_INTRO_04 = "SPEECH_ENEMY_INTRO_04";
	public const string SPEECH_ENEMY_INTRO_05 = "SPEECH_ENEMY_INTRO_05";
	public const string SPEECH_ENEMY_LAUGH_01 = "SPEECH_ENEMY_LAUGH_01";
	public const string SPEECH_ENEMY_LAUGH_02 = "SPEECH_ENEMY_LAUGH_02";
	public const string SPEECH_ENEMY_LAUGH_04 = "SPEECH_ENEMY_LAUGH_04";
	public const string SPEECH_ENEMY_LAUGH_05 = "SPEECH_ENEMY_LAUGH_05";
	public const string SPEECH_CAST_SPELL_1 = "SPEECH_CAST_SPELL_1";
	public const string SPEECH_CAST_SPELL_2 = "SPEECH_CAST_SPELL_2";
	public const string SPEECH_CAST_SPELL_3 = "SPEECH_CAST_SPELL_3";
	/// <summary>
	/// The wizard greeting exists both without a suffix and with suffixes 01 and 05, as three
	/// separate keys.
	/// </summary>
	public const string SPEECH_WIZARD_HELLO = "SPEECH_WIZARD_HELLO";
	public const string SPEECH_WIZARD_HELLO_01 = "SPEECH_WIZARD_HELLO_01";
	public const string SPEECH_WIZARD_HELLO_05 = "SPEECH_WIZARD_HELLO_05";
	public const string SPEECH_WIZARD_YAY_02 = "SPEECH_WIZARD_YAY_02";
	public const string SPEECH_WIZARD_YAY_05 = "SPEECH_WIZARD_YAY_05";
	public const string SPEECH_WIZARD_YAY_07 = "SPEECH_WIZARD_YAY_07";
	public const string SPEECH_WIZARD_YAY_09 = "SPEECH_WIZARD_YAY_09";
	/// <summary>
	/// Ten teacher lines, numbered 01 through 10 with no gaps, in two-digit form, while the
	/// spell-casting lines above use single digits 1 to 3.
	/// </summary>
	public const string SPEECH_TEACHER_01 = "SPEECH_TEACHER_01";
	public const string SPEECH_TEACHER_02 = "SPEECH_TEACHER_02";
	public const string SPEECH_TEACHER_03 = "SPEECH_TEACHER_03";
	public const string SPEECH_TEACHER_04 = "SPEECH_TEACHER_04";
	public const string SPEECH_TEACHER_05 = "SPEECH_TEACHER_05";
	public const string SPEECH_TEACHER_06 = "SPEECH_TEACHER_06";
	public const string SPEECH_TEACHER_07 = "SPEECH_TEACHER_07";
	public const string SPEECH_TEACHER_08 = "SPEECH_TEACHER_08";
	public const string SPEECH_TEACHER_09 = "SPEECH_TEACHER_09";
	public const string SPEECH_TEACHER_10 = "SPEECH_TEACHER_10";
	public const string SPEECH_WIZARD_CAST_02 = "SPEECH_WIZARD_CAST_02";
	public const string SPEECH_WIZARD_CAST_03 = "SPEECH_WIZARD_CAST_03";
	public const string SPEECH_WIZARD_CAST_04 = "SPEECH_WIZARD_CAST_04";
	public const string SPEECH_WIZARD_CAST_06 = "SPEECH_WIZARD_CAST_06";
	public const string SPEECH_WIZARD_CAST_08 = "SPEECH_WIZARD_CAST_08";
}

/// <summary>
/// Four brick state names, each value equal to its identifier.
/// </summary>
public class BrickStateName
{
	public const string NORMAL = "NORMAL";
	public const string GOLDEN = "GOLDEN";
	public const string STABILIZE = "STABILIZE";
	public const string ICE = "ICE";
}

/// <summary>
/// Every value is lowercase except HELLO, which stays upper case. CAST_SPELL maps to the shorter
/// "cast".
/// </summary>
public class CharacterAnimationName
{
	public const string IDLE = "idle";
	public const string WAVING = "waving";
	public const string ACTION = "action";
	public const string CAST_SPELL = "cast";
	public const string TALKING = "talking";
	public const string POSE = "pose";
	public const string HELLO = "HELLO";
}

/// <summary>
/// Most hat values carry a "HAT_" prefix; NONE and GRADUATION do not.
/// </summary>
public class HatName
{
	public const string DEFAULT = "HAT_DEFAULT";
	public const string NONE = "NONE";
	public const string DUTCH = "HAT_DUTCH";
	public const string FEMALE = "HAT_FEMALE";
	public const string POINTY_ORANGE = "HAT_POINTY_ORANGE";
	public const string PRO = "HAT_PRO";
	public const string LEPRECHAUN = "HAT_LEPRECHAUN";
	public const string LEGENDARY = "HAT_LEGENDARY";
	public const string SMOKING = "HAT_SMOKING";
	public const string GRADUATION = "GRADUATION";
}

/// <summary>
/// Six house names whose values equal their identifiers. CLOUD_CASTLE here is a different string
/// from the InAppPurchaseId constant of the same name.
/// </summary>
public class HouseName
{
	public const string BUNGALOW = "BUNGALOW";
	public const string CASTLE = "CASTLE";
	public const string MINISTRY = "MINISTRY";
	public const string RUINS = "RUINS";
	public const string CLOUD_CASTLE = "CLOUD_CASTLE";
	public const string POT_OF_GOLD = "POT_OF_GOLD";
}

/// <summary>
/// Every purchase id starts with "WA_IAP_". For the coin packs, the values use their own size
/// words: COIN_PACK_LARGE holds the "HUGE" id, COIN_PACK_MEDIUM the "LARGE" id and COIN_PACK_SMALL
/// the "NORMAL" id. When matching an id string, go by the value, not the identifier.
/// </summary>
public class InAppPurchaseId
{
	public const string COIN_PACK_MILLIONAIRE = "WA_IAP_COIN_PACK_MILLIONAIRE";
	public const string COIN_PACK_ULTIMATE = "WA_IAP_COIN_PACK_ULTIMATE";
	public const string COIN_PACK_LARGE = "WA_IAP_COIN_PACK_HUGE";
	public const string COIN_PACK_MEDIUM = "WA_IAP_COIN_PACK_LARGE";
	public const string COIN_PACK_SMALL = "WA_IAP_COIN_PACK_NORMAL";
	public const string COIN_DOUBLER = "WA_IAP_COIN_DOUBLER";
	public const string DOUBLE_POWERUP_SLOT = "WA_IAP_DOUBLE_POWERUP_SLOT";
	public const string CLOUD_CASTLE = "WA_IAP_CLOUD_CASTLE";
	public const string STARTER_PACK = "WA_IAP_STARTER_PACK";
	public const string LEPRECHAUN_PACK = "WA_IAP_LEPRECHAUN_PACK";
	/// <summary>
	/// The last four entries have GROUP_ in both identifier and value, which sets them apart from
	/// the individual items above.
	/// </summary>
	public const string GROUP_COINS = "WA_IAP_GROUP_COINS";
	public const string GROUP_UPGRADES = "WA_IAP_GROUP_UPGRADES";
	public const string GROUP_EXCLUSIVE_ITEMS = "WA_IAP_GROUP_EXCLUSIVE_ITEMS";
	public const string GROUP_PACKS = "WA_IAP_GROUP_PACKS";
}

/// <summary>
/// Text keys whose values mostly repeat their identifiers; the exceptions are marked where they
/// occur.
/// </summary>
public class LanguageName
{
	public const string NEXT = "NEXT";
	public const string START = "START";
	public const string ENTER_MARKET_1 = "ENTER_MARKET_1";
	public const string ENTER_MARKET_2 = "ENTER_MARKET_2";
	public const string QUIT = "QUIT";
	public const string RESTART = "RESTART";
	public const string RESUME = "RESUME";
	public const string RESET_LABEL = "RESET_LABEL";
	public const string HIGHEST_TOWER = "HIGHEST_TOWER";
	public const string SHOP_NEW_LABEL = "SHOP_NEW_LABEL";
	public const string BACK = "BACK";
	public const string FOLLOW = "FOLLOW";
	public const string RATE_US = "RATE_US";
	public const string LIKE = "LIKE";
	public const string OPEN = "OPEN";
	public const string TUTORIAL_WIZARD_NAME = "TUTORIAL_WIZARD_NAME";
	public const string TAP_CONTINUE = "TAP_CONTINUE";
	public const string NEW_HIGHSCORE = "NEW_HIGHSCORE";
	public const string YOUVE_EARNED = "YOUVE_EARNED";
	public const string YOUVE_EARNED_BASK = "YOUVE_EARNED_BASK";
	public const string YES = "YES";
	public const string NO = "NO";
	public const string RESET = "RESET";
	public const string HIGH = "HIGH";
	public const string LOW = "LOW";
	public const string SETUP_FB_TITLE = "SETUP_FB_TITLE";
	public const string SETUP_FB_DESCRIPTION = "SETUP_FB_DESCRIPTION";
	public const string QUALITY_TITLE = "QUALITY_TITLE";
	public const string QUALITY_DESCRIPTION = "QUALITY_DESCRIPTION";
	public const string START_TEXT_1 = "START_TEXT_1";
	public const string START_TEXT_2 = "START_TEXT_2";
	public const string ACHIEVEMENT_NAME = "ACHIEVEMENT_NAME";
	public const string ACHIEVEMENT_SHORT_NAME = "ACHIEVEMENT_SHORT_NAME";
	public const string DESCRIPTION = "DESCRIPTION";
	public const string LOCKED = "LOCKED";
	public const string MAXED_OUT = "MAXED_OUT";
	public const string EQUIPPED = "EQUIPPED";
	public const string EQUIP = "EQUIP";
	public const string CONSUMABLES = "CONSUMABLES";
	public const string UPGRADES = "UPGRADES";
	public const string STATS = "STATS";
	public const string MISSION_UNLOCKS = "MISSION_UNLOCKS";
	public const string MISSIONS = "MISSIONS";
	public const string STATISTICS = "STATISTICS";
	public const string HOUSES = "HOUSES";
	public const string OUTFITS = "OUTFITS";
	public const string HATS = "HATS";
	public const string MASKS = "MASKS";
	public const string ITEM_BOUGHT = "ITEM_BOUGHT";
	public const string MISSION_UNLOCK_TITLE = "MISSION_UNLOCK_TITLE";
	public const string MISSION_UNLOCKED_SUB_LINE = "MISSION_UNLOCKED_SUB_LINE";
	public const string ACHIEVEMENT_COUNT = "ACHIEVEMENT_COUNT";
	public const string TOWER_LEVEL = "TOWER_LEVEL";
	/// <summary>
	/// Unlike its neighbours, this value is a camel-case word and not the identifier itself.
	/// </summary>
	public const string IAP_RESTORE_PURCHASES = "InAppPurchaseRestorePurchases";
	public const string LEVEL_UP_TITLE = "LEVEL_UP_TITLE";
	public const string LEVEL_UP_MESSAGE = "LEVEL_UP_MESSAGE";
	public const string MASTER_LEVEL_UP_TITLE = "MASTER_LEVEL_UP_TITLE";
	public const string MASTER_LEVEL_UP_MESSAGE = "MASTER_LEVEL_UP_MESSAGE";
	public const string MASTER_LEVEL_UP_MESSAGE_COMPLETED = "MASTER_LEVEL_UP_MESSAGE_COMPLETED";
	public const string LAST_LEVEL_UP_TITLE = "LAST_LEVEL_UP_TITLE";
	public const string LAST_LEVEL_UP_MESSAGE = "LAST_LEVEL_UP_MESSAGE";
	public const string LAST_LEVEL_WIZARD_NAME = "LAST_LEVEL_WIZARD_NAME";
	public const string FINAL_LEVEL_UP_TITLE = "FINAL_LEVEL_UP_TITLE";
	public const string FINAL_LEVEL_UP_MESSAGE = "FINAL_LEVEL_UP_MESSAGE";
	public const string FINISH_YOUR = "FINISH_YOUR";
	public const string TOWER = "TOWER";
	public const string ENEMY_FIRST = "ENEMY_FIRST";
	public const string RATE_POPUP_TITLE = "RATE_POPUP_TITLE";
	public const string RATE_POPUP_TEXT = "RATE_POPUP_TEXT";
	public const string NEXT_LEVEL = "NEXT_LEVEL";
	public const string NO_NEW_MISSIONS = "NO_NEW_MISSIONS";
	public const string SHARE_POPUP_TITLE = "SHARE_POPUP_TITLE";
	public const string SHARE_POPUP_TEXT = "SHARE_POPUP_TEXT";
	public const string GENUINE_TITLE = "SHARE_POPUP_TITLE";
	public const string GENUINE_DESCRIPTION = "SHARE_POPUP_TEXT";
	public const string SHARE_TEXT = "SHARE_TEXT";
	public const string SHARE_TO = "SHARE_TO";
	public const string SAVE_TO = "SAVE_TO";
	public const string SAVED = "SAVED";
	public const string DONE = "DONE";
	public const string PURCHASE_VERIFYING = "PURCHASE_VERIFYING";
	public const string PURCHASE_FAILED = "PURCHASE_FAILED";
	public const string PURCHASE_COMPLETE = "PURCHASE_COMPLETE";
	public const string PURCHASE_CANCELLED = "PURCHASE_CANCELLED";
	public const string RESTORE_PURCHASES_VERIFYING = "RESTORE_PURCHASES_VERIFYING";
	public const string RESTORE_PURCHASES_COMPLETE = "RESTORE_PURCHASES_COMPLETE";
	public const string RESTORE_PURCHASES_FAILED = "RESTORE_PURCHASES_FAILED";
	public const string MAX = "MAX";
	public const string SHOP_SELECT_TITLE = "SHOP_SELECT_TITLE";
	public const string SHOP_SELECT_DESCRIPTION = "SHOP_SELECT_DESCRIPTION";
	public const string LOADING_HIGHSCORES = "LOADING_HIGHSCORES";
	public const string AUTHENTICATION_NOTIFICATION = "AUTHENTICATION_NOTIFICATION";
	public const string SERVICE_UNAVAILABLE = "SERVICE_UNAVAILABLE";
	/// <summary>
	/// The only key here whose value begins with an underscore.
	/// </summary>
	public const string _NUMBER = "_NUMBER";
	public const string PLAYER_NAME = "PLAYER_NAME";
	public const string SUGGESTION_POPUP_TITLE = "SUGGESTION_POPUP_TITLE";
	public const string SUGGESTION_BUY = "SUGGESTION_BUY";
	public const string SUGGESTION_BUY_UPGRADE = "SUGGESTION_BUY_UPGRADE";
	public const string SUGGESTION_BUY_IAP = "SUGGESTION_BUY_IAP";
	public const string SUGGESTION_CONTINUE = "SUGGESTION_CONTINUE";
	public const string SUGGESTION_CANCEL = "SUGGESTION_CANCEL";
	public const string SUGGESTION_CANCEL_IAP = "SUGGESTION_CANCEL_IAP";
	public const string PURCHASED = "PURCHASED";
	public const string WORLD_LOCKED = "WORLD_LOCKED";
	public const string WORLD_UNLOCKED = "WORLD_UNLOCKED";
	public const string WORLD_COMPLETED = "WORLD_COMPLETED";
	public const string DIPLOMA_LABEL = "DIPLOMA_LABEL";
	public const string DIPLOMA_TITLE = "DIPLOMA_TITLE";
	public const string WORLD_TITLE = "WORLD_TITLE";
	public const string MASTER_TITLE = "MASTER_TITLE";
	/// <summary>
	/// Game Center and Play Store keys come in pairs, each with a button key and an authentication
	/// notification key.
	/// </summary>
	public const string GAMECENTER_BUTTON = "GAMECENTER_BUTTON";
	public const string PLAYSTORE_BUTTON = "PLAYSTORE_BUTTON";
	public const string GAMECENTER_AUTHENTICATION_NOTIFICATION = "GAMECENTER_AUTHENTICATION_NOTIFICATION";
	public const string PLAYSTORE_AUTHENTICATION_NOTIFICATION = "PLAYSTORE_AUTHENTICATION_NOTIFICATION";
}

/// <summary>
/// Two-letter lowercase ISO 639-1 codes for Dutch, English, French, Italian, Portuguese, German and
/// Spanish.
/// </summary>
public class Languages
{
	public const string NL = "nl";
	public const string EN = "en";
	public const string FR = "fr";
	public const string IT = "it";
	public const string PT = "pt";
	public const string DE = "de";
	public const string ES = "es";
}

/// <summary>
/// Eight numbered levels followed by LEVEL_LOOP and LEGENDARY, each value equal to its identifier.
/// LevelName.LEGENDARY is "LEGENDARY", while HatName.LEGENDARY is "HAT_LEGENDARY".
/// </summary>
public class LevelName
{
	public const string LEVEL_1 = "LEVEL_1";
	public const string LEVEL_2 = "LEVEL_2";
	public const string LEVEL_3 = "LEVEL_3";
	public const string LEVEL_4 = "LEVEL_4";
	public const string LEVEL_5 = "LEVEL_5";
	public const string LEVEL_6 = "LEVEL_6";
	public const string LEVEL_7 = "LEVEL_7";
	public const string LEVEL_8 = "LEVEL_8";
	public const string LEVEL_LOOP = "LEVEL_LOOP";
	public const string LEGENDARY = "LEGENDARY";
}
