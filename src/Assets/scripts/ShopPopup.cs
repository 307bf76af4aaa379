using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopPopup: BasePopup {
  public GameObject menuContent; //Assigned in the editor
  string _prevState;
  List<ShopListRenderer> _shopListRenderers;
  ShopListItemRenderer _selectedItem;
  UILabel _itemName;
  UILabel _itemDescription;
  GameObject _buyButton;
  GameObject _unbuyableButton;
  GameObject _equipButton;
  GameObject _equippedButton;
  GameObject _maxedOutButton;
  GameObject _lockedButton;
  UIDelegateButton _buyButtonDelegate;
  UIBuyButton _buyPriceButton;
  UIBuyButton _unbuyablePriceButton;
  UIDelegateButton _equipButtonDelegate;
  GameObject _levels3;
  GameObject _levels6;
  GameObject _itemBought;
  GameObject _wizard;
  CharacterAnimationController _wizardAnimator;
  bool _wizardTalking;
  UITypingLabel _typingLabel;
  GameObject _boughtHighlightObject;

  protected override void _Init() {
    _prevState = Singleton<StateManager>.Instance.state;
    Singleton<StateManager>.Instance.state = "MENU";

    Singleton<EventManager>.Instance.AddEventListener(GameEvent.BACK, _HandleBack);
    
    //Create the shop lists
    ArrayList menuNamesWithBackgroundModifiers = new ArrayList() { "Magic", "Wands", "Outfits" };
    ArrayList menuNames = menuNamesWithBackgroundModifiers;
    
    _shopListRenderers = new List<ShopListRenderer>();
    
    int xSpacing = 0;
    int colSpacing = 184;

    foreach (string menuName in menuNames) {
      MenuGroup menuGroup = Singleton<MenuManager>.Instance.GetMenuByName(menuName);
      GameObject listObject = NGUITools.AddChild(menuContent, 
        Singleton<ResourceManager>.Instance.GetByName("SHOP_LIST"));
      listObject.transform.localPosition = new Vector3(xSpacing, 0f, 0f);
      xSpacing += colSpacing;
      
      ShopListRenderer listRenderer = listObject.GetComponent<ShopListRenderer>();
      listRenderer.SetData(menuGroup);
      listRenderer.OnItemSelect += _HandleItemSelected;
      listRenderer.OnItemUpdated += _HandleItemUpdated;
      
      _shopListRenderers.Add(listRenderer);
    }

    Singleton<EventManager>.Instance.DispatchEvent(new MenuEvent(MenuEvent.MENU_OPENED, "Main"));

    //Update first time
    _UpdateFirstTime("Main");

    GameObject context = ZentaVel.FindChildByName(gameObject, "Context");
    _itemName = ZentaVel.FindInChildrenByName<UILabel>(context, "HeaderContainer/ItemNameLabel");
    _itemDescription = ZentaVel.FindInChildrenByName<UILabel>(context, "Content/DescriptionLabel");
    _buyButton = ZentaVel.FindChildByName(context, "Buttons/BtnBuy");
    _buyPriceButton = _buyButton.GetComponent<UIBuyButton>();
    
    _unbuyableButton = ZentaVel.FindChildByName(context, "Buttons/BtnUnbuyable");
    _unbuyablePriceButton = _unbuyableButton.GetComponent<UIBuyButton>();
    
    _equipButton = ZentaVel.FindChildByName(context, "Buttons/BtnEquip");
    _equippedButton = ZentaVel.FindChildByName(context, "Buttons/BtnEquipped");
    _maxedOutButton = ZentaVel.FindChildByName(context, "Buttons/BtnMaxedOut");
    _lockedButton = ZentaVel.FindChildByName(context, "Buttons/BtnLocked");
    
    _buyButtonDelegate = _buyButton.AddComponent<UIDelegateButton>();
    _buyButtonDelegate.Release += _HandleBuyClick;

    _equipButtonDelegate = _equipButton.AddComponent<UIDelegateButton>();
    _equipButtonDelegate.Release += _HandleEquipClick;

    _levels3 = ZentaVel.FindChildByName(context, "Levels3");
    _levels6 = ZentaVel.FindChildByName(context, "Levels6");
    _itemBought = ZentaVel.FindChildByName(context, "ItemBought");

    //Get wizard objects
    _wizard = ZentaVel.FindChildByName(context, "Wizard");
    _wizardAnimator = _wizard.GetComponent<CharacterAnimationController>();
    _wizardAnimator.AnimationCompleted += _HandleWizardAnimationCompleted;

    //Get typing label
    _typingLabel = context.GetComponentInChildren<UITypingLabel>();
    _typingLabel.StartTyping += _HandleStartTyping;
    _typingLabel.StopTyping += _HandleStopTyping;

    _UpdateContext(null);
  }

  public override void HandlePopupOpened() {
    base.HandlePopupOpened();
    _ShowAd();
  }

  public override void HandlePopupClose() {
    _HideAd();
    base.HandlePopupClose();
  }

  protected override void _Cleanup() {
    base._Cleanup();

    _RemoveEventListeners();
  }

  void _RemoveEventListeners() {
    //Remove event listeners
    if (Singleton<EventManager>.exists) {
      Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BACK, _HandleBack);
    }
    
    foreach (ShopListRenderer listRenderer in _shopListRenderers) {
      listRenderer.OnItemSelect -= _HandleItemSelected;
      listRenderer.OnItemUpdated -= _HandleItemUpdated;
    }

    _buyButtonDelegate.Release -= _HandleBuyClick;
    _equipButtonDelegate.Release -= _HandleEquipClick;
    _wizardAnimator.AnimationCompleted -= _HandleWizardAnimationCompleted;
    _typingLabel.StartTyping -= _HandleStartTyping;
    _typingLabel.StopTyping -= _HandleStopTyping;
  }

  void _UpdateFirstTime(string menuName) {
    string varName = menuName + "_FirstTime";
    if (Singleton<VarManager>.Instance.GetVar<bool>(varName)) {
      Singleton<VarManager>.Instance.SetVar<bool>(varName, false);
    }
  }

  void _ShowAd() {
    bool isAndroid = false;
    #if UNITY_ANDROID
    isAndroid = true;
    #endif
    if (isAndroid) {
      Singleton<AdManager>.Instance.ShowBannerAd();
    }
  }

  void _HideAd() {
    bool isAndroid = false;
    #if UNITY_ANDROID
    isAndroid = true;
    #endif
    if (isAndroid) {
      Singleton<AdManager>.Instance.HideBannerAd();
    }
  }

  void _UpdateContext(ShopListItemRenderer shopItemRenderer) {
    _boughtHighlightObject = null;
    _itemBought.SetActive(false);
    
    if (shopItemRenderer != null) {
      _itemName.text = shopItemRenderer.shopItem.itemName;
      _itemDescription.text = shopItemRenderer.shopItem.itemDescription;
      
      if (shopItemRenderer.shopItem is BuyableShopItem) {
        BuyableShopItem item = shopItemRenderer.shopItem as BuyableShopItem;
        int cost = item.GetPrice();
        if (item.locked) {
          _lockedButton.SetActive(true);
          _buyButton.SetActive(false);
          _unbuyableButton.SetActive(false);
        } else if (cost > 0) {
          _lockedButton.SetActive(false);
          if (item.buyable) {
            _buyButton.SetActive(true);
            _unbuyableButton.SetActive(false);
            _buyPriceButton.SetLabelText(cost.ToString());
          } else {
            _buyButton.SetActive(false);
            _unbuyableButton.SetActive(true);
            _unbuyablePriceButton.SetLabelText(cost.ToString());
          }
        } else {
          _buyButton.SetActive(false);
          _unbuyableButton.SetActive(false);
          _lockedButton.SetActive(false);
        }

        _boughtHighlightObject = _itemBought;
      }

      if (shopItemRenderer.shopItem is SelectableShopItem) {
        SelectableShopItem item = shopItemRenderer.shopItem as SelectableShopItem;
        bool bought = item.bought;
        bool equipped = item.equipped;
        if (bought && !item.locked) {
          _equippedButton.SetActive(equipped);
          _equipButton.SetActive(!equipped);
          _buyButton.SetActive(false);
          _unbuyableButton.SetActive(false);
        } else {
          _equippedButton.SetActive(false);
          _equipButton.SetActive(false);
        }

        _boughtHighlightObject = _itemBought;
      } else {
        _equipButton.SetActive(false);
        _equippedButton.SetActive(false);
      }
      
      if (shopItemRenderer.shopItem is UpgradableShopItem) {
        UpgradableShopItem item = shopItemRenderer.shopItem as UpgradableShopItem;
        UpgradeLevels levels = null;
        if (item.costs.Length == 3) {
          _levels3.SetActive(true);
          _levels6.SetActive(false);
          levels = _levels3.GetComponent<UpgradeLevels>();
        } else {
          _levels6.SetActive(true);
          _levels3.SetActive(false);
          levels = _levels6.GetComponent<UpgradeLevels>();
        }
        levels.varName = item.varName;

        _boughtHighlightObject = levels.currentLevelObject;

        _maxedOutButton.SetActive(item.maxedOut);
      } else {
        _levels3.SetActive(false);
        _levels6.SetActive(false);
        _maxedOutButton.SetActive(false);
      }
    } else {
      _itemName.text = Singleton<LanguageManager>.Instance.GetById("SHOP_SELECT_TITLE");
      _itemDescription.text = Singleton<LanguageManager>.Instance.GetById("SHOP_SELECT_DESCRIPTION");
      _levels3.SetActive(false);
      _levels6.SetActive(false);
      _buyButton.SetActive(false);
      _unbuyableButton.SetActive(false);
      _equipButton.SetActive(false);
      _equippedButton.SetActive(false);
      _maxedOutButton.SetActive(false);
      _lockedButton.SetActive(false);
      _itemBought.SetActive(false);
    }
  }

  void _ShowBoughtHighlight() {
    if (_boughtHighlightObject != null) {
      _boughtHighlightObject.SetActive(true);
      _boughtHighlightObject.GetComponent<BoughtHighlight>().ShowBoughtHighlight();
    }
  }

  void _HandleBack(BaseEvent evt) {
    if (Singleton<PopupManager>.Instance.openPopupCount <= 1) {
      _RemoveEventListeners();
      if (Singleton<MissionManager>.Instance.hasMissionsToFinish) {
        Singleton<StateManager>.Instance.state = "MISSION_UPDATE";
      } else {
        Singleton<StateManager>.Instance.state = _prevState;
      }
      Singleton<PopupManager>.Instance._CloseTopPopup();
    }
  }

  void _HandleItemSelected(ShopListItemRenderer newSelectedItem) {
    if (_selectedItem != null) {
      _selectedItem.selected = false;
    }
    if (newSelectedItem != _selectedItem) {
      _selectedItem = newSelectedItem;
    } else {
      _selectedItem = null;
    }
    if (_selectedItem != null) {
      _selectedItem.selected = true;
    }
    _UpdateContext(_selectedItem);
  }

  void _HandleItemUpdated(ShopListItemRenderer shopItemRenderer) {
    if (shopItemRenderer == _selectedItem) {
      _UpdateContext(shopItemRenderer);
    }
  }

  void _HandleBuyClick(UIDelegateButton uiDelegateButton, object data) {
    if (_selectedItem is BuyableShopListItemRenderer) {
      ((BuyableShopListItemRenderer)_selectedItem).BuyItem();
      _UpdateContext(_selectedItem);
      _ShowBoughtHighlight();
    }
  }

  void _HandleEquipClick(UIDelegateButton uiDelegateButton, object data) {
    if (_selectedItem is SelectableShopListItemRenderer) {
      ((SelectableShopListItemRenderer)_selectedItem).EquipItem();
      _UpdateContext(_selectedItem);
    }
  }

  void _HandleStartTyping() {
    if (!_wizardTalking) {
      _wizardTalking = true;
      _wizardAnimator.Play("talking");
    }
  }

  void _HandleStopTyping() {
  }

  void _HandleWizardAnimationCompleted() {
    _wizardTalking = false;
    _wizardAnimator.Play("idle");
  }
}
