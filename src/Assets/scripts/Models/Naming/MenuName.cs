/*
 * Gathers the string keys the menu system uses, sorted by the existing comments into the main
 * menu, sub menus, shop item kinds, dividers, text items, world, leaderboard, statistics, central
 * and custom menus, and the shop. Each entry but SUB_MENUS is a const string, so its value is
 * fixed at compile time and can serve as a switch case label. SUB_MENUS is a static array built
 * from those constants when the class is first used.
 */
using UnityEngine;

public class MenuName
{
    //Main Menu.
    public const string MAIN = "Main";
    //Sub Menus.
    public const string MAGIC = "Magic";
    public const string HOUSES = "Houses";
    public const string OUTFITS = "Outfits";
    /// <summary>
    /// The stored value is Wands, so anything matching on the string sees Wands rather than the
    /// constant's own name.
    /// </summary>
    public const string STAFFS = "Wands";
    public const string COINS = "CoinsMenu";
    /// <summary>
    /// Its value, InsufficientCoins, is the same string as PopupName.INSUFFICIENT_COINS, so code
    /// comparing by value cannot tell this menu key from that popup key.
    /// </summary>
    public const string INSUFFUCIENT_COINS = "InsufficientCoins";
    public const string MISSIONS = "Missions";
    public const string STATS = "Stats";
    public const string GAMECENTER = "Gamecenter";
    public const string DRANOTRO = "DranoTro";
    /// <summary>
    /// Holds nine of the sub menu keys in declaration order. INSUFFUCIENT_COINS is left out
    /// although it sits in the same group, and MAIN is not included. The field is static rather
    /// than const because C# allows no const arrays, so it cannot be used as a case label.
    /// </summary>
    public static string[] SUB_MENUS = {MAGIC, HOUSES, OUTFITS, STAFFS, COINS, MISSIONS, STATS, GAMECENTER, DRANOTRO};

    //WorlItem Shop Menu Items
    public const string CONSUMABLE_SHOP_ITEM = "ConsumableShopItem";
    public const string UPGRADABLE_SHOP_ITEM = "UpgradableShopItem";
    public const string SINGLE_BUY_SHOP_ITEM = "SingleBuyShopItem";
    public const string SELECTABLE_SHOP_ITEM = "SelectableBuyShopItem";
    public const string HOUSE_SHOP_ITEM = "HouseShopItem";
    public const string MISSION_UNLOCK_SHOP_ITEM = "MissionUnlockShopItem";
    public const string IAP_CONSUMABLE_SHOP_ITEM = "InAppPurchaseShopItem";
    public const string IAP_NON_CONSUMABLE_SHOP_ITEM = "InAppPurchaseShopItem";
    public const string IAP_HOUSE_SHOP_ITEM = "InAppPurchaseHouseShopItem";
    public const string IAP_RESTORE_PURCHASES = "InAppPurchaseRestorePurchases";

    //Dividers.
    public const string GREEN_DIVIDER = "GreenDivider";
    public const string BLUE_DIVIDER = "BlueDivider";
    public const string RED_DIVIDER = "RedDivider";
    public const string RED_SLIM_DIVIDER = "RedSlimDivider";
    public const string RED_LARGE_DIVIDER = "RedLargeDivider";
    public const string ORANGE_DIVIDER = "OrangeDivider";
    public const string YELLOW_DIVIDER = "YellowDivider";
    public const string BLACK_DIVIDER = "BlackDivider";

    //Text items
    public const string TEXT_ITEM = "TextItem";
    public const string COLORED_TEXT_ITEM = "ColoredTextItem";

    //World Menus
    public const string WORLD_ITEM_LIST = "WorldItemList";
    public const string WORLD_UNLOCK_ITEM = "WorldUnlockItem";
    public const string WORLD_SCORE_BOARD = "WorldScoreBoard";
    public const string AD_INFORMATION = "AdInformation";
    public const string HOUSE = "House";

    //Leaderboard menus
    public const string LEADERBOARD_ITEM = "LeaderboardItem";
    public const string LEADERBOARD_SPINNER = "LeaderboardSpinner";
    public const string LEADERBOARD = "Leaderboard";
    public const string LEADERBOARD_TOP = "LeaderboardTop";
    public const string LEADERBOARD_BOTTOM = "LeaderboardBottom";
    public const string GAMECENTER_BUTTON = "GameCenterButton";

    //Statistics menu
    public const string STATISTICS_ITEM = "StatisticsItem";
    public const string STATISTICS_TOP = "StatisticsTop";
    public const string STATISTICS_BOTTOM = "StatisticsBottom";
    public const string STATISTICS_RESET = "StatisticsReset";

    //Central menu items
    public const string LANGUAGE = "Language";
    public const string SELECT_LANGUAGE = "SelectLanguage";
    public const string FREE_COINS = "FreeCoins";
    public const string FACEBOOK = "Facebook";
    public const string TWITTER = "Twitter";
    public const string MORE_GAMES = "MoreGames";
    public const string RATE_US = "RateUs";
    public const string QUALITY = "Quality";

    //Custom Menus
    public const string SUB_MENU_WITH_SCROLLBAR = "SubMenuWithScrollbar";
    public const string ACTIVE_MISSION = "ActiveMission";
    public const string NO_ACTIVE_MISSIONS = "NoActiveMissions";
    public const string STARS_EARNED = "BricksEarned";

    //Shop
    public const string SHOP_LIST = "SHOP_LIST";
}
