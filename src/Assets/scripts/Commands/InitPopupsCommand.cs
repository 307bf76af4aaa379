/*
 * Builds the popup UI once and registers every popup with PopupManager. It loads the PopupUI
 * prefab from Resources, instantiates it and marks it DontDestroyOnLoad so it survives scene
 * loads. It hands the PopupLayer child to the manager as its layer, registers each popup by key,
 * Resources path and a flag, and then calls Init.
 */
using System;
using UnityEngine;

public class InitPopupsCommand : AbstractCommand
{
    public InitPopupsCommand() : base(null, null)
    {

    }
    public override void Execute()
    {
        // Resources.Load returns null if no asset exists at "Popup/PopupUI", and Instantiate then
        // fails, so the prefab must stay at that path.
        GameObject popupUI = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Popup/PopupUI", typeof(GameObject)));
        UnityEngine.Object.DontDestroyOnLoad(popupUI);
        // Transform.Find returns null when any part of this path is missing, and reading
        // .gameObject then throws, so the prefab's hierarchy must keep these names.
        GameObject layer = popupUI.transform.Find("PopupCamera/Anchor/Panel/PopupLayer").gameObject;
        Singleton<PopupManager>.Instance.layer = layer;
        // The key is what callers use; it need not match the prefab name, as "Menu" loads
        // ShopPopup. "Prompt" is the only registration passing true.
        Singleton<PopupManager>.Instance.RegisterPopup("Pause", "Popup/PausePopup", false);
        Singleton<PopupManager>.Instance.RegisterPopup("Menu", "Popup/ShopPopup", false);
        Singleton<PopupManager>.Instance.RegisterPopup("Prompt", "Popup/PromptPopup", true);
        Singleton<PopupManager>.Instance.RegisterPopup("NoFacebook", "Popup/NoFacebookPopup", false);
        Singleton<PopupManager>.Instance.RegisterPopup("LevelUp", "Popup/LevelUpPopup", false);
        Singleton<PopupManager>.Instance.RegisterPopup("LastLevelUp", "Popup/LastLevelUpPopup", false);
        Singleton<PopupManager>.Instance.RegisterPopup("FinalLevelUp", "Popup/FinalLevelUpPopup", false);
        Singleton<PopupManager>.Instance.RegisterPopup("Share", "Popup/SharePopup", false);
        Singleton<PopupManager>.Instance.RegisterPopup("Statistics", "Popup/StatisticsPopup", false);
        Singleton<PopupManager>.Instance.RegisterPopup("LanguageSelect", "Popup/LanguageSelectPopup", false);
        Singleton<PopupManager>.Instance.RegisterPopup("SetQuality", "Popup/QualityPopup", false);
        Singleton<PopupManager>.Instance.RegisterPopup("NotGenuine", "Popup/GenuinePopup", false);
        // Init runs after the layer is set and all popups are registered.
        Singleton<PopupManager>.Instance.Init();
    }
}
