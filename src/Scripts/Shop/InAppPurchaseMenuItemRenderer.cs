/*
 * Renders one in-app purchase entry in the shop and keeps exactly one of its buttons in view: buy,
 * confirm-buy, bought/offline or disabled. Which button shows depends on the purchase's
 * isAvailable and isEnabled flags and on whether the row is selected. The base class runs _Init
 * once, then SetData, which fills labels and falls back to an offline state when store data is
 * missing. Store data load and load-failure events both rerun SetData. The first click only
 * selects the row. A click while selected starts the purchase and listens for the purchase event
 * until the matching product id arrives.
 */
using UnityEngine;

public class InAppPurchaseShopItemRenderer : ShopItemRenderer {

	protected UILabel _itemPrice;
	protected GameObject _buyButton;
	protected UIButtonDelegate _buyButtonDelegate;
	protected GameObject _doBuyButton;
	protected UIButtonDelegate _doBuyButtonDelegate;
	
	private GameObject _boughtButton;
	private UILabel _boughtButtonLabel;
	private GameObject _disabledButton;
	protected UIButtonDelegate _disabledButtonDelegate;
	private UILabel _itemSubline;

	/// <summary>
	/// Casts the base item. It is null when the item is not an InAppPurchase, and every visibility
	/// check below dereferences it.
	/// </summary>
	protected InAppPurchase _inAppPurchase {
		get {
			return _menuItem as InAppPurchase;
		}
	}
	
	protected bool _buyEnabled;
	
	protected override void _Init() {
		base._Init();
		
		_buyButton = _buyButton = ZentaVel.FindChildByName(gameObject, "BtnBuy");
		_doBuyButton = ZentaVel.FindChildByName(gameObject, "BtnDoBuy");
		
		_boughtButton = ZentaVel.FindChildByName(gameObject, "BtnBought");
		_disabledButton = ZentaVel.FindChildByName(gameObject, "BtnDisabled");
		
		var _boughtButtonSprite = _boughtButton.GetComponent<UIImageButton>();
		_boughtButtonSprite.isEnabled = false; //Make the bought button sprite redish color by disabling 
		
		_boughtButtonLabel = ZentaVel.FindInChildrenByName<UILabel>( gameObject, "BtnBought/Label");
		_itemPrice = ZentaVel.FindInChildrenByName<UILabel>( gameObject, "BtnBuy/Label");
		_itemSubline = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "ItemSubLine");
		_itemSubline.text  = string.Empty;
        
		_buyButtonDelegate = _buyButton.AddComponent<UIButtonDelegate>();
		_buyButtonDelegate.OnClickEvent += _HandleBuyClick;
		_buyButtonDelegate.includeChildren = true;

		_doBuyButtonDelegate = _doBuyButton.AddComponent<UIButtonDelegate>();
		_doBuyButtonDelegate.OnClickEvent += _HandleBuyClick;
		_doBuyButtonDelegate.includeChildren = true;
		
		_disabledButtonDelegate = _disabledButton.AddComponent<UIButtonDelegate>();
		_disabledButtonDelegate.OnClickEvent += _HandleDisabledClick;
		_disabledButtonDelegate.includeChildren = true;

		// Unselected layout: available and enabled shows Buy; unavailable and enabled shows
		// Bought; available and disabled shows Disabled; with both flags false none of these is
		// shown.
		_doBuyButton.SetActive(false);
		_buyButton.SetActive(_inAppPurchase.isAvailable && _inAppPurchase.isEnabled);
		_boughtButton.SetActive(!_inAppPurchase.isAvailable && _inAppPurchase.isEnabled);
		_disabledButton.SetActive(false); //init
		_disabledButton.SetActive(_inAppPurchase.isAvailable && !_inAppPurchase.isEnabled);

		// Success and failure share one handler, so the price or the offline state is redrawn
		// whichever way the store load ends.
		Singleton<EventManager>.Instance.AddEventListener(InAppPurchaseManager.DATA_LOADED, _HandleDataLoaded);
		Singleton<EventManager>.Instance.AddEventListener(InAppPurchaseManager.DATA_LOAD_FAILED, _HandleDataLoaded);
	}
	
	protected override void _Cleanup() {
		base._Cleanup();
		
		_buyButtonDelegate.OnClickEvent -= _HandleBuyClick;
		_doBuyButtonDelegate.OnClickEvent -= _HandleBuyClick;
		_disabledButtonDelegate.OnClickEvent -= _HandleDisabledClick;
		
		if(Singleton<EventManager>.exists) {
			// The purchase listener is added only in _PurchaseItem and removed only on a matching
			// id, so it may still be registered here.
			Singleton<EventManager>.Instance.RemoveEventListener(ShopEvent.PURCHASE, _HandlePurchase);
			Singleton<EventManager>.Instance.RemoveEventListener(InAppPurchaseManager.DATA_LOADED, _HandleDataLoaded);
			Singleton<EventManager>.Instance.RemoveEventListener(InAppPurchaseManager.DATA_LOAD_FAILED, _HandleDataLoaded);
		}
	}

	/// <summary>
	/// Base SetData has already localized the labels and run _HandleVarChange. When the price can
	/// be shown, the button layout set there stands. The offline branch overrides it and leaves
	/// Bought, relabelled "Offline", as the only visible button.
	/// </summary>
	public override void SetData(DataItem item) {
		base.SetData(item);
		
		// A non-empty store title or description replaces the localized text set by the base; an
		// empty one keeps it.
		if (!string.IsNullOrEmpty(_inAppPurchase.title)) {
			itemName.text = _inAppPurchase.title;
		}
		
		if (!string.IsNullOrEmpty(_inAppPurchase.description)) {
			itemDescription.text = _inAppPurchase.description;
		}
		
		
		if (Singleton<InAppPurchaseManager>.Instance.isAvailable &&
		    Singleton<InAppPurchaseManager>.Instance.dataLoaded &&
		    !string.IsNullOrEmpty(_inAppPurchase.formattedPrice)) {
			
			_itemPrice.text = _inAppPurchase.formattedPrice;
			_itemSubline.text = string.Empty;
		} else {
			_itemSubline.text = "Connection required";
			_itemSubline.color = new Color(195f/255f, 51f/255f, 68f/255f);
			_boughtButtonLabel.text = "Offline";
			_doBuyButton.SetActive(false);
			_buyButton.SetActive(false);
			_boughtButton.SetActive(true);
			_disabledButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Runs when selected becomes true. Only the confirm button can show, and only for an
	/// available, enabled purchase; the Disabled button is left as it was.
	/// </summary>
	public override void Show() {
		_doBuyButton.SetActive(_inAppPurchase.isAvailable && _inAppPurchase.isEnabled);
		_buyButton.SetActive(false);
		_boughtButton.SetActive(false);
	}
	
	/// <summary>
	/// Restores the unselected layout used in _Init.
	/// </summary>
	public override void Hide() {
		_doBuyButton.SetActive(false);
		_buyButton.SetActive(_inAppPurchase.isAvailable && _inAppPurchase.isEnabled);
		_boughtButton.SetActive(!_inAppPurchase.isAvailable && _inAppPurchase.isEnabled);
	}

	#region purchase
	/// <summary>
	/// Registers before MakePurchase so that a purchase event dispatched during that call still
	/// reaches _HandlePurchase.
	/// </summary>
	protected virtual void _PurchaseItem() {
		if (_inAppPurchase.isAvailable) {
			Singleton<EventManager>.Instance.AddEventListener(ShopEvent.PURCHASE, _HandlePurchase);
			_inAppPurchase.MakePurchase();
		}
	}
	#endregion
	
	/// <summary>
	/// Called on the item's var event and from base SetData. The confirm button shows when selected
	/// and Buy when not, both only for available, enabled purchases.
	/// </summary>
	protected override void _HandleVarChange(BaseEvent evt) {
		_doBuyButton.SetActive(selected && _inAppPurchase.isAvailable && _inAppPurchase.isEnabled);
		_buyButton.SetActive(!selected && _inAppPurchase.isAvailable && _inAppPurchase.isEnabled);
		_boughtButton.SetActive(!_inAppPurchase.isAvailable && _inAppPurchase.isEnabled);
	}

	/// <summary>
	/// Two-step buy. A click on an unselected row only dispatches select, which lets Show swap in
	/// the confirm button; a click while selected buys and dispatches select again.
	/// </summary>
	private void _HandleBuyClick(BaseEvent evt) {
		if (!selected) {
			_DispatchSelect();
		} else {
			_PurchaseItem();
			_DispatchSelect();
		}
	}
	
	private void _HandleDisabledClick(BaseEvent evt) {
		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.REQUEST_OPEN, "IAPDisabled"));
	}
	
	/// <summary>
	/// The event data is read as a product id string. Only a matching id unregisters and shows the
	/// bought text, so events for other products leave the listener in place.
	/// </summary>
	private void _HandlePurchase(BaseEvent evt) {
		string id = evt.data as string;
		if (id == _inAppPurchase.productId) {
			Singleton<EventManager>.Instance.RemoveEventListener(ShopEvent.PURCHASE, _HandlePurchase);
			_itemSubline.text = Singleton<LanguageManager>.Instance.GetById("ITEM_BOUGHT");
		}
	}
	
	private void _HandleDataLoaded(BaseEvent evt) {
		SetData(_menuItem);
	}

}
