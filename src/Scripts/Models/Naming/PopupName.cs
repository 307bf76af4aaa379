/*
 * Holds seventeen popup keys whose values are in mixed case, such as LevelUp, and an array listing
 * a subset of them.
 */
using UnityEngine;

public class PopupName
{
    public const string PAUSE = "Pause";
    public const string INSUFFICIENT_COINS = "InsufficientCoins";
    public const string MENU = "Menu";
    public const string PROMPT = "Prompt";
    public const string MISSION_UPDATE = "MissionUpdate";
    public const string NO_FACEBOOK = "NoFacebook";
    public const string LEVEL_UP = "LevelUp";
    public const string LAST_LEVEL_UP = "LastLevelUp";
    public const string FINAL_LEVEL_UP = "FinalLevelUp";
    public const string SHARE = "Share";
    public const string IAP_DISABLED = "IAPDisabled";
    public const string PURCHASE = "Purchase";
    public const string SUGGESTION = "Suggestion";
    public const string STATISTICS = "Statistics";
    public const string LANGUAGE_SELECT = "LanguageSelect";
    public const string SET_QUALITY = "SetQuality";
    public const string NOT_GENUINE = "NotGenuine";

    /// <summary>
    /// Lists six of the seventeen keys: PAUSE, MENU, PROMPT, LEVEL_UP, LAST_LEVEL_UP and
    /// STATISTICS; a new popup stays out of it unless it is added here too.
    /// </summary>
    public static string[] AVAILABLE_VALUES = { PAUSE, MENU, PROMPT, LEVEL_UP, LAST_LEVEL_UP, STATISTICS };
}
