/*
 * Builds a scrollable submenu from the "InsufficientCoins" menu group in Start. It also hides the
 * back button, anchors the "TopLeft" corner to the TopGUICamera, listens for BACK and reloads
 * purchase data when the store is available but has none loaded. Opening and closing the popup
 * slide the back button in or out through one shared tween routine. BACK closes the popup, and
 * OnDestroy stops the tween and removes the listener.
 */
using UnityEngine;
using System.Collections;

public class InsufficientCoinsPopup: BasePopup {
  /// <summary>
  /// These are local y positions; the hidden position sits above the visible one, so showing the
  /// button slides it down.
  /// </summary>
  const float _BACK_BUTTON_Y_POSITION_HIDDEN = 33f;
  const float _BACK_BUTTON_Y_POSITION_VISIBLE = -28f;

  GameObject _backButton;

  void Start() {
    MenuGroup group = Singleton<MenuManager>.Instance.GetMenuByName("InsufficientCoins");
    _ShowSubMenu(group);
    
    _backButton = ZentaVel.FindChildByName(gameObject, "TopLeft/Back Button");
    _backButton.SetActive(false);

    UIAnchor anchor = ZentaVel.FindInChildrenByName<UIAnchor>(gameObject, "TopLeft");
    anchor.uiCamera = GameObject.Find("TopGUICamera").GetComponent<Camera>();
    
    Singleton<EventManager>.Instance.AddEventListener(GameEvent.BACK, _HandleBack);
    
    if (Singleton<InAppPurchaseManager>.Instance.isAvailable && 
      !Singleton<InAppPurchaseManager>.Instance.dataLoaded) {
      //Load data again if no data is loaded
      Singleton<InAppPurchaseManager>.Instance.LoadData();
    }
  }

  void OnDestroy() {
    iTween.Stop(_backButton);
    _RemoveEventListeners();
  }

  public override void HandlePopupOpened() {
    base.HandlePopupOpened();

    // The button is shown only outside the "SUB_MENU" and "MENU" states, and the slide-in tween
    // still runs when it is inactive.
    _backButton.SetActive(Singleton<StateManager>.Instance.state != "SUB_MENU" && 
      Singleton<StateManager>.Instance.state != "MENU");

    _ShowBackButton();
  }

  public override void HandlePopupClose() {
    base.HandlePopupClose();
    
    _HideBackButton();
  }

  void _ShowBackButton() {
    _MoveBackButton(_BACK_BUTTON_Y_POSITION_HIDDEN, _BACK_BUTTON_Y_POSITION_VISIBLE);
  }

  void _HideBackButton() {
    _MoveBackButton(_BACK_BUTTON_Y_POSITION_VISIBLE, _BACK_BUTTON_Y_POSITION_HIDDEN);
  }

  void _MoveBackButton(float yFrom, float yTo) {
    // Stopping the tween, then snapping to yFrom, makes a close during the opening slide start
    // again from a known position.
    iTween.Stop(_backButton);
    Vector3 localPosition = _backButton.transform.localPosition;
    localPosition.y = yFrom;
    _backButton.transform.localPosition = localPosition;
    Hashtable hash = new Hashtable();
    hash.Add("time", 0.3);
    hash.Add("islocal", true);
    // With ignoretimescale set, the slide still plays while game time is scaled or paused.
    hash.Add("ignoretimescale", true);
    hash.Add("y", yTo);
    hash.Add("easetype", iTween.EaseType.easeOutExpo);
    iTween.MoveTo(_backButton, hash);
  }

  void _RemoveEventListeners() {
    // Removal is skipped when the EventManager singleton no longer exists.
    if (Singleton<EventManager>.exists) {
      Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BACK, _HandleBack);
    }
  }

  //Show a sub menu
  void _ShowSubMenu(MenuGroup menuGroup) {
    GameObject subMenuWithScrollbarContainer = NGUITools.AddChild(gameObject, 
      Singleton<ResourceManager>.Instance.GetByName("SubMenuWithScrollbar"));

    //Apply background modifier
    if (menuGroup.backgroundHeight > 0) {
      GameObject scrollBackground = ZentaVel.FindChildByName(subMenuWithScrollbarContainer, "ScrollBackground");
      if (scrollBackground != null) {
        Vector3 scrollBackgroundScale = scrollBackground.transform.localScale;
        scrollBackgroundScale.y = menuGroup.backgroundHeight;
        scrollBackground.transform.localScale = scrollBackgroundScale;
      }
    }

    //Get gameobject holding submenu
    GameObject subMenuContainer = subMenuWithScrollbarContainer.GetComponentInChildren<UIRelativeTable>().gameObject;

    //Attach the submenu script
    SubMenu subMenu = subMenuContainer.AddComponent<SubMenu>();

    //Get the scroll
    UIScrollView scrollView = subMenuWithScrollbarContainer.GetComponentInChildren<UIScrollView>();
    // Without a scroll view, draggablePanel stays unset.
    if (scrollView != null) {
      subMenu.draggablePanel = scrollView;
    }
    
    //Create the submenu
    subMenu.CreateSubMenu(menuGroup);
  }

  void _HandleBack(BaseEvent evt) {
    Singleton<PopupManager>.Instance.ClosePopup(gameObject);
  }
}
