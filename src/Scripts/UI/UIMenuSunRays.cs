using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Active only while some buyable item is available, unseen and not bought. It uses the same rule
/// as UIMenuNotificationIcon.
/// </summary>
public class UIMenuSunRays : MonoBehaviour {

	private List<BuyableShopItem> _items;
	
	// Unity functions -----------------------------------------------------------------------------
	
	//--------------------------------------------------------//
	void Start() {
		_Init();
	}
	
	//--------------------------------------------------------//
	void OnDestroy() {
		Cleanup();
	}
	
	// INIT -------------------------------------------------------------------------------------------------
	
	protected void _Init() {
		// Get all buyable shop items so that we can register for updates on them
		_items = new List<BuyableShopItem>();
		foreach(MenuGroup menuGroup in Singleton<MenuManager>.Instance.menuGroups) {
			foreach(DataItem item in menuGroup.menuItems) {
				if(item is BuyableShopItem) {
					// Each item also gets its own varName + SEEN listener, so marking it seen
					// re-evaluates the rays.
					_items.Add((BuyableShopItem)item);
					
					// Update whenever seen var is toggled
					Singleton<EventManager>.Instance.AddEventListener(((BuyableShopItem)item).varName + BuyableShopItem.SEEN, _HandleChange);
				}
			}
		}
		
		// Update whenever coins change
		Singleton<EventManager>.Instance.AddEventListener("Coins", _HandleChange);
		
		// Update to starting state
		_HandleChange();
	}
	
	// CLEANUP -----------------------------------------------------------------------------------------------
	
	public void Cleanup() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener("Coins", _HandleChange);
			foreach(BuyableShopItem item in _items) {
				Singleton<EventManager>.Instance.RemoveEventListener(item.varName + BuyableShopItem.SEEN, _HandleChange);
			}
		}
	}
	
	// OTHER -------------------------------------------------------------------------------------------------
	
	private void _HandleChange(BaseEvent evt = null) {
		// Count the number of new buyable items
		int newItems = 0;
		
		foreach(BuyableShopItem item in _items) {
			// Ignore consumable items (such as isInAppPurchase items) and already bought items
			if(item is ConsumableShopItem || (item is SelectableShopItem && ((SelectableShopItem)item).isInAppPurchaseItem)) {
				// Consumables and in-app purchase items never keep the rays on.
				continue;
			}

			if(item.available == true && item.seen == false && item.bought == false) {
				newItems ++;
			}
		}
		
		// Deactivating keeps the listeners registered, so later events can turn the rays back on.
		// Only OnDestroy removes them.
		gameObject.SetActive(newItems > 0);
	}
}
