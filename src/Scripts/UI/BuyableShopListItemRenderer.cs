/*
 * Extends the shop list renderer for items that can be bought. After the base init, it finds the
 * normal and locked variants of the button and selection graphics, plus the "New" flag, then
 * listens for "Coins" events. At init and on each coin change, _UpdateFlags swaps the variants,
 * tints the content sprites and sets the "New" flag from the item's availability, lock and seen or
 * bought state. Buying only goes ahead when the item reports buyable, and then plays the bought
 * highlight if one is set.
 */
using UnityEngine;

public class BuyableShopListItemRenderer : ShopListItemRenderer {

	protected GameObject _boughtHighlightObject;
	protected GameObject _buyNowFlag;
	protected GameObject _newFlag;
	
	private GameObject _buttonNormal, _buttonLocked;
	private GameObject _selectGraphicNormal, _selectGraphicLocked;
	
	/// <summary>
	/// Null when the data item is not a BuyableShopItem; the methods below use it without a check.
	/// </summary>
	public BuyableShopItem buyableItem {
		get { return _menuItem as BuyableShopItem; }
	}
	
	protected override void _Init() {
		base._Init();
		
		_buttonNormal = ZentaVel.FindChildByName(_button, "Normal");
		_buttonLocked = ZentaVel.FindChildByName(_button, "Locked");
		_selectGraphicNormal = ZentaVel.FindChildByName(_selectGraphic, "Normal");
		_selectGraphicLocked = ZentaVel.FindChildByName(_selectGraphic, "Locked");
		
		_newFlag = ZentaVel.FindChildByName(_content, "Flags/New");
		// Hidden here so it stays off until _UpdateFlags decides.
		_newFlag.SetActive(false);
		
		Singleton<EventManager>.Instance.AddEventListener("Coins", _HandleCoinsChanged);
		// Called directly with null so the flags are correct before any coin event arrives.
		_HandleCoinsChanged(null);
	}
	
	protected override void _Cleanup() {
		base._Cleanup();
		
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener("Coins", _HandleCoinsChanged);
		}
	}
	
	// INTERACTION ------------------------------------------------------------------------------------------------
	
	public virtual void BuyItem() {
		if(buyableItem.buyable) {
			buyableItem.Buy();
			
			_ShowBoughtHighlight();
		}
	}
	
	// SET DATA ---------------------------------------------------------------------------------------------------
	
	public override void SetData(DataItem item) {
		base.SetData(item);
	}

	// VISIBILITY -------------------------------------------------------------------------------------------------
	
	protected override void _UpdateSelected() {
		base._UpdateSelected();
		
		// Every selection update also calls the item's own Select, after the base visuals change.
		buyableItem.Select();
	}
	
	protected virtual void _ShowBoughtHighlight() {
		if(_boughtHighlightObject != null) {
			_boughtHighlightObject.GetComponent<BoughtHighlight>().ShowBoughtHighlight();
		}
	}
	
	protected override void _UpdateFlags() {
		// An item that is available but locked counts as unavailable: it shows the locked button
		// and grey sprites.
		bool available = (buyableItem.available && !buyableItem.locked);
		
		_buttonNormal.SetActive(available);
		_buttonLocked.SetActive(!available);
		
		_selectGraphicNormal.SetActive(available);
		_selectGraphicLocked.SetActive(!available);
		
		UISprite[] contentSprites = _content.GetComponentsInChildren<UISprite>();
		foreach(UISprite sprite in contentSprites) {
			// Unavailable items get every child sprite tinted to about 63% grey, 0.627451 × 255 =
			// 160.
			sprite.color = available ? new Color(1.0f, 1.0f, 1.0f, 1.0f) : new Color(0.627451f, 0.627451f, 0.627451f, 1.0f);
		}
		
		// The flag shows only for available items that are neither seen nor bought.
		_newFlag.SetActive(available && !buyableItem.seen && !buyableItem.bought);
	}
	
	// COINS CHANGED -----------------------------------------------------------------------------
	
	protected void _HandleCoinsChanged(BaseEvent evt) {
		_UpdateFlags();
	}
}
