/*
 * Replaces the save data held by SaveDataManager with a new SaveFile, initializes the manager, and
 * then registers a fixed list of variable names. Other commands reuse these names as keys: the
 * Upgradable names appear again as statistic and tutorial keys, and tutorial objectives check
 * SelectedWorld. All three steps go through the shared SaveDataManager.Instance singleton, so they
 * must stay in this order.
 */
using UnityEngine;

public class InitSaveDataCommand : AbstractCommand
{
    public InitSaveDataCommand()
        : base()
    {
    }

    public override void Execute()
    {
        // Initialize.
        SaveDataManager.Instance.saveData = new SaveFile();
        // Init runs after the new SaveFile is assigned, so it works on the new object rather than
        // on the earlier one.
        SaveDataManager.Instance.Init();

        // Register vars.
        SaveDataManager.Instance.RegisterVar("Coins");
		// Other files match these names as plain strings (for example, SelectedWorld in the
		// tutorial objectives), so renaming one here means renaming it at every use.
		SaveDataManager.Instance.RegisterVar("CoinsEarnedForLevelUp");
        SaveDataManager.Instance.RegisterVar("BricksEarned");
        SaveDataManager.Instance.RegisterVar("CoinsSpent");
        SaveDataManager.Instance.RegisterVar("CoinsPurchased");
        SaveDataManager.Instance.RegisterVar("UpgradableLongBricks");
        SaveDataManager.Instance.RegisterVar("UpgradableStabilize");
        SaveDataManager.Instance.RegisterVar("UpgradableMiniBase");
        SaveDataManager.Instance.RegisterVar("UpgradableGoldenBricks");
        SaveDataManager.Instance.RegisterVar("UpgradableHealth");
        SaveDataManager.Instance.RegisterVar("UpgradableMana");
        SaveDataManager.Instance.RegisterVar("SelectedHouse");
        SaveDataManager.Instance.RegisterVar("SelectedHat");
        SaveDataManager.Instance.RegisterVar("SelectedMask");
        SaveDataManager.Instance.RegisterVar("SelectedOutfit");
        SaveDataManager.Instance.RegisterVar("SelectedStaff");
		SaveDataManager.Instance.RegisterVar("SelectedWorld");
        SaveDataManager.Instance.RegisterVar("MissionLevel");
        SaveDataManager.Instance.RegisterVar("LikedOnFacebook");
        SaveDataManager.Instance.RegisterVar("FollowedOnTwitter");
        SaveDataManager.Instance.RegisterVar("PURCHASED_IAP");
        SaveDataManager.Instance.RegisterVar("RESTORED_SAVE_DATA");
        SaveDataManager.Instance.RegisterVar("RESTORED_SAVE_DATA_WORLD_UNLOCK");
        SaveDataManager.Instance.RegisterVar("SELECTED_LANGUAGE");
        SaveDataManager.Instance.RegisterVar("HIGH_QUALITY");
        SaveDataManager.Instance.RegisterVar("NOT_GENUINE_POPUP_SHOWN");
        SaveDataManager.Instance.RegisterVar("QUALITY_POPUP_SHOWN");
    }
}
