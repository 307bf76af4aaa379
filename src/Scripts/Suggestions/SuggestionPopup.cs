/*
 * Popup that presents one Suggestion. On open it finds its child widgets by path and wires the buy
 * button. Once both the widgets and a suggestion are present, it fills in the texts and images and
 * chooses between the buy/cancel buttons for shop items and a lone continue button for everything
 * else. A buy click either buys a coin item at once or starts an in-app purchase, then waits for
 * success, failure or cancel events to decide the final button state. Closing the popup unhooks
 * the click handler and any pending purchase listeners.
 */
using UnityEngine;

public class SuggestionPopup : BasePopup {
  /// <summary>
  /// With Unity's integer Random.Range excluding the maximum, the lesson number shown in the title
  /// falls between 99 and 999.
  /// </summary>
  private const int _MIN_LESSON = 99;
  private const int _MAX_LESSON = 1000;

  private Suggestion _suggestion;
  /// <summary>
  /// The item the buy button acts on; set only for coin and in-app suggestions and null otherwise.
  /// </summary>
  private ShopItem _item;
  private UILabel _popupTitleLabel;
  private UILabel _nameLabel;
  private GameObject _nameObject;
  private GameObject _imageContainer;
  private UILabel _titleLabel;
  private UILabel _descriptionLabel;
  private GameObject _buyButton;
  private UIButtonDelegate _buyButtonDelegate;
  private UILabel _buyLabel;
  private GameObject _iconContainer;
  private UILabel _salePriceLabel;
  private GameObject _coin;
  private UILabel _iapPriceLabel;
  private GameObject _cancelButton;
  private UILabel _cancelLabel;
  private GameObject _continueButton;
  private UILabel _continueLabel;
  
  public Suggestion suggestion {
    get { return _suggestion; }
    set { _SetSuggestion(value); }
  }

  public override void HandlePopupOpen() {
    base.HandlePopupOpen();
    _popupTitleLabel = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "Background/RedDivider/PopupTitleLabel");
    _nameObject = ZentaVel.FindChildByName(gameObject, "Content/Name");
    _nameLabel = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "Content/Name/NameLabel");
    _imageContainer = ZentaVel.FindChildByName(gameObject, "Content/ImageContainer");
    _titleLabel = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "Content/TitleLabel");
    _descriptionLabel = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "Content/DescriptionLabel");
    _buyButton = ZentaVel.FindChildByName(gameObject, "BuyButton");
    // The click delegate is added at open time and unhooked again in HandlePopupClose.
    _buyButtonDelegate = _buyButton.AddComponent<UIButtonDelegate>();
    _buyButtonDelegate.OnClickEvent += _HandleBuyClick;
    _buyButtonDelegate.includeChildren = true;
    _buyLabel = ZentaVel.FindInChildrenByName<UILabel>(_buyButton, "BuyLabel");
    _iconContainer = ZentaVel.FindChildByName(_buyButton, "IconContainer");
    _salePriceLabel = ZentaVel.FindInChildrenByName<UILabel>(_buyButton, "SalePrice");
    _coin = ZentaVel.FindChildByName(_buyButton, "Coin");
    _iapPriceLabel = ZentaVel.FindInChildrenByName<UILabel>(_buyButton, "IAPPrice");
    _cancelButton = ZentaVel.FindChildByName(gameObject, "CancelButton");
    _cancelLabel = ZentaVel.FindInChildrenByName<UILabel>(_cancelButton, "Label");
    _continueButton = ZentaVel.FindChildByName(gameObject, "ContinueButton");
    _continueLabel = ZentaVel.FindInChildrenByName<UILabel>(_continueButton, "Label");
    _continueLabel.text = Singleton<LanguageManager>.Instance.GetById("SUGGESTION_CONTINUE");
	  // Covers the order where the suggestion was assigned before the popup opened.
	  if (_suggestion != null) {
      _UpdateContent();
    }
  }

  public override void HandlePopupClose() {
    // Purchase listeners are removed as well, so a purchase result arriving after close does not
    // update this popup's widgets.
    _buyButtonDelegate.OnClickEvent -= _HandleBuyClick;
    _RemoveIAPEventListeners();
    base.HandlePopupClose();
  }

  private void _SetSuggestion(Suggestion suggestionIn) {
    _suggestion = suggestionIn;
    // _popupTitleLabel is set only in HandlePopupOpen, so before opening the suggestion is just
    // stored and the content is filled in on open.
    if (_popupTitleLabel != null) {
      _UpdateContent();
    }
  }

  private void _UpdateContent() {
    var lessonNum = Random.Range(_MIN_LESSON, _MAX_LESSON);
    _popupTitleLabel.text = LanguageManager.Gets("SUGGESTION_POPUP_TITLE").Replace("{LESSON}", lessonNum.ToString());
    // Suggestion.name is null when no language entry exists, which hides the whole name row.
    if (!string.IsNullOrEmpty(_suggestion.name)) {
      _nameLabel.text = _suggestion.name;
      _nameObject.SetActive(true);
    } else {
      _nameObject.SetActive(false);
    }
    _titleLabel.text = _suggestion.title;
    _descriptionLabel.text = _suggestion.description;
    string resourceName = Singleton<ResourceManager>.Instance.GetResourceByName(_suggestion.imageResourceName);
      
    if (resourceName != null) {
      // The image prefab is looked up through ResourceManager by the suggestion's resource key and
      // added under the image container only if a resource name comes back.
      var image = NGUITools.AddChild(_imageContainer, 
                                     (GameObject)Resources.Load(resourceName, typeof(GameObject)));

     
      // Destroys every UIPanel component in the container and in the new image, leaving the added
      // widgets without panels of their own.
      _RemoveUIPanels(_imageContainer);
      _RemoveUIPanels(image);
    }

    if (suggestion is ShopItemSuggestion) {
      // Checked before the in-app case; UpgradableShopItemSuggestion derives from
      // BuyableShopItemSuggestion, so it takes this coin-price branch.
      if (suggestion is BuyableShopItemSuggestion) {
        var buyableSuggestion = (BuyableShopItemSuggestion)suggestion;
        var item = buyableSuggestion.buyableShopItem;
        _item = item;
        _buyLabel.text = buyableSuggestion.buyButtonText;
        _salePriceLabel.text = item.GetPrice().ToString();
        _cancelLabel.text = Singleton<LanguageManager>.Instance.GetById("SUGGESTION_CANCEL");
        // The button icon uses the item's varName plus "_ICON" as its resource key.
        resourceName = Singleton<ResourceManager>.Instance.GetResourceByName(item.varName + "_ICON");
        if (resourceName != null) {
          var image = NGUITools.AddChild(_iconContainer, 
                                         (GameObject)Resources.Load(resourceName, typeof(GameObject)));
          _RemoveUIPanels(_iconContainer);
          _RemoveUIPanels(image);                          
        }
        // Coin purchases show the coin and numeric price and hide the store price label; the
        // in-app branch does the opposite.
        _coin.SetActive(true);
        _salePriceLabel.gameObject.SetActive(true);
        _iapPriceLabel.gameObject.SetActive(false);
      } else if (suggestion is InAppPurchaseSuggestion) {
        var iapSuggestion = (InAppPurchaseSuggestion)suggestion;
        var item = iapSuggestion.inAppPurchase;
        _item = item;
        _buyLabel.text = iapSuggestion.buyButtonText;
        _iapPriceLabel.text = item.formattedPrice;
        _cancelLabel.text = Singleton<LanguageManager>.Instance.GetById("SUGGESTION_CANCEL_IAP");
        resourceName = Singleton<ResourceManager>.Instance.GetResourceByName(item.varName + "_ICON");
        if (resourceName != null) {
          var image = NGUITools.AddChild(_iconContainer, 
                                         (GameObject)Resources.Load(resourceName, typeof(GameObject)));
          _RemoveUIPanels(_iconContainer);
          _RemoveUIPanels(image);                          
        }
        _coin.SetActive(false);
        _salePriceLabel.gameObject.SetActive(false);
        _iapPriceLabel.gameObject.SetActive(true);
      }
      _buyButton.SetActive(true);
      _cancelButton.SetActive(true);
      // Shop suggestions offer buy and cancel; continue appears only once a purchase completes.
      _continueButton.SetActive(false);
    } else {
      _buyButton.SetActive(false);
      _cancelButton.SetActive(false);
      _continueButton.SetActive(true);
    }
  }

  private void _RemoveUIPanels(GameObject go) {
    var panels = go.GetComponentsInChildren<UIPanel>();
    foreach (UIPanel panel in panels) {
      Destroy(panel);
    }
  }

  private void _RemoveIAPEventListeners() {
    if (Singleton<EventManager>.exists) {
      Singleton<EventManager>.Instance.RemoveEventListener(InAppPurchaseEvent.PURCHASE_SUCCESS, _HandlePurchaseSuccess);                                                              
      Singleton<EventManager>.Instance.RemoveEventListener(InAppPurchaseEvent.PURCHASE_FAILED, _HandlePurchaseFailed);                                                               
      Singleton<EventManager>.Instance.RemoveEventListener(InAppPurchaseEvent.PURCHASE_CANCELLED, _HandlePurchaseCancelled);
    }
  }

  /// <summary>
  /// A completed purchase disables the buy button, hides cancel and shows continue; otherwise the
  /// buy button is enabled again with cancel showing.
  /// </summary>
  private void _UpdateButtons(string buyButtonLabel, bool purchaseCompleted) {
    _buyLabel.text = buyButtonLabel;
    UIImageButton imageButton = _buyButton.GetComponent<UIImageButton>();
    imageButton.isEnabled = !purchaseCompleted;
    _cancelButton.SetActive(!purchaseCompleted);
    _continueButton.SetActive(purchaseCompleted);
  }

  private void _HandleBuyClick(BaseEvent evt) {
    if (_item != null) {
      UIImageButton imageButton = _buyButton.GetComponent<UIImageButton>();
      // Disabled before any purchase starts, so further clicks do nothing while it runs; the
      // result handlers re-enable it through _UpdateButtons.
      imageButton.isEnabled = false;
      if (_item is BuyableShopItem) {
        var buyableItem = (BuyableShopItem)_item;
        buyableItem.Buy();
        var buyableSuggestion = (BuyableShopItemSuggestion)suggestion;
        // Coin purchases are shown as completed as soon as Buy returns.
        _UpdateButtons(buyableSuggestion.boughtText, true);
      } else if (_item is InAppPurchase) {
        // Listeners are attached before MakePurchase, so a result raised during that call is still
        // caught.
        Singleton<EventManager>.Instance.AddEventListener(InAppPurchaseEvent.PURCHASE_SUCCESS, _HandlePurchaseSuccess);                                                              
        Singleton<EventManager>.Instance.AddEventListener(InAppPurchaseEvent.PURCHASE_FAILED, _HandlePurchaseFailed);                                                               
        Singleton<EventManager>.Instance.AddEventListener(InAppPurchaseEvent.PURCHASE_CANCELLED, _HandlePurchaseCancelled);
        
        var inAppItem = (InAppPurchase)_item;
        inAppItem.MakePurchase();
      }
    }
  }


  private void _HandlePurchaseSuccess(BaseEvent evt){
    // Each result handler first detaches all three purchase listeners, so only one outcome is
    // handled per purchase attempt.
    _RemoveIAPEventListeners();
      var iapSuggestion = (InAppPurchaseSuggestion)suggestion;
      _UpdateButtons(iapSuggestion.boughtText, true);
  }

  private void _HandlePurchaseFailed(BaseEvent evt){
    _RemoveIAPEventListeners();
    var iapSuggestion = (InAppPurchaseSuggestion)suggestion;
    // Failure and cancellation restore the buy text and re-enable the button, letting the player
    // try again.
    _UpdateButtons(iapSuggestion.buyButtonText, false);
  }
  private void _HandlePurchaseCancelled(BaseEvent evt){
    _RemoveIAPEventListeners();
    var iapSuggestion = (InAppPurchaseSuggestion)suggestion;
    _UpdateButtons(iapSuggestion.buyButtonText, false);
  }
}
