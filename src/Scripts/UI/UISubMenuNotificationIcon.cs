using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Badge on a submenu button counting its unlocked, non-consumable items that the current coins can
/// buy.
/// </summary>
public class UISubMenuNotificationIcon : UINotificationIcon {
	private List<BuyableShopItem> _items;
	
	// INIT -------------------------------------------------------------------------------------------------
	
	protected override void _Init() {
		base._Init();

		// Requires a UISubMenuButton reachable from this object. Its picked name must resolve to a
		// menu in MenuManager.
		UISubMenuButton subMenuButton = ZentaVel.FindComponentInParent<UISubMenuButton>(gameObject, false);
		string selectedSubMenu = subMenuButton.subMenu.selected;
		
		MenuGroup menu = Singleton<MenuManager>.Instance.GetMenuByName(selectedSubMenu);
		
		// Get all buyable shop items so that we can register for updates on them
		_items = new List<BuyableShopItem>();
		foreach(DataItem item in menu.menuItems) {
			if(item is BuyableShopItem) {
				// The list is built once. Only "Coins" events refresh the count, and seen or
				// bought status is not checked.
				_items.Add((BuyableShopItem)item);
			}
		}
		
		// Update whenever coins change
		Singleton<EventManager>.Instance.AddEventListener("Coins", _HandleCoinsUpdated);
		
		// Initialise
		_HandleCoinsUpdated();
	}
	
	// CLEANUP -----------------------------------------------------------------------------------------------
	
	public override void Cleanup() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener("Coins", _HandleCoinsUpdated);
		}
		
		base.Cleanup();
	}
	
	// COINS UPDATED -----------------------------------------------------------------------------------------
	
	private void _HandleCoinsUpdated(BaseEvent evt = null) {
		// Coins are read from VarManager each time, not from the event.
		int coins = Singleton<VarManager>.Instance.GetVar<int>("Coins");
		int newItems = 0;
		
		// A negative price never counts, and the price must be strictly below the coins. With 100
		// coins, an item at 99 counts but one at 100 does not.
		foreach(BuyableShopItem item in _items) {
			// Ignore consumable items (such as isInAppPurchase items)
			if(item is ConsumableShopItem || (item is SelectableShopItem && ((SelectableShopItem)item).isInAppPurchaseItem)) {
				continue;
			}
			
			// Check locked state
			if(item.locked == true) {
				// Locked items never count, whatever their price.
				continue;
			}
			
			// Check price
			if(item.GetPrice() >= 0 && item.GetPrice() < coins) {
				// We have an item in this category that we can now afford
				newItems ++;
			}
		}
		
		count = newItems;
	}
}
