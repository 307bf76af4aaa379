/*
 * A standalone buy button for one consumable, picked in the inspector by var name. Start looks up
 * the matching ConsumableShopItem across all menu groups, wires the click delegates and listens
 * for the consumable's var and for "Coins". A click buys the item when the last known coin balance
 * covers the price. Otherwise the button dispatches a not-enough-coins effect and blinks a
 * background.
 */
using UnityEngine;
using System.Collections;

public class IndividualConsumableButton : MonoBehaviour {
	public VarPicker consumableVarName = new VarPicker();
	
	private const int _UNBUYABLE_BLINK_AMOUNT = 2;
	private const float _UNBUYABLE_BLINK_TIME = 0.12f;

	private GameObject _unbuyableBackground;
	private UILabel _itemName;
	private UILabel _itemPrice;
	private UILabel _itemAmount;
	private UIButtonDelegate[] _buttonDelegates;
	private ConsumableShopItem _item;
	private bool _buyEnabled;
	private Vector3 _origScale;
	
	void Start () {
		_unbuyableBackground = ZentaVel.FindChildByName(gameObject, "UnbuyableBackground");
		_itemName = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "ItemName");
		_itemPrice = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "ItemPrice");
		_itemAmount = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "ItemAmount");
		
		// The scale is captured once, so _BuyFeedback always tweens back to the original size and
		// not to a mid-tween scale.
		_origScale = _itemAmount.gameObject.transform.localScale;
		
		// When no child has a delegate, one is added to the root so clicks are still caught.
		_buttonDelegates = gameObject.GetComponentsInChildren<UIButtonDelegate>();
		if(_buttonDelegates.Length == 0) {
			_buttonDelegates = new UIButtonDelegate[] {gameObject.AddComponent<UIButtonDelegate>()};
		}
		// Finds the first ConsumableShopItem whose varName equals the picked name. The inner break
		// leaves only the current group, so the _item check stops the outer loop.
		foreach(MenuGroup group in Singleton<MenuManager>.Instance.menuGroups) {
			foreach(DataItem dataItem in group.menuItems) {
				if(dataItem is ConsumableShopItem) {
					var consumable = (ConsumableShopItem)dataItem;
					if(consumable.varName == consumableVarName.selected) {
						_item = consumable;
						break;
					}
				}
			}
			if(_item != null) {
				break;
			}
		}

		foreach(UIButtonDelegate btn in _buttonDelegates) {
			btn.OnClickEvent += _HandleClick;
		}
		
		// The consumable's own var drives the amount label, and "Coins" drives affordability.
		Singleton<EventManager>.Instance.AddEventListener(consumableVarName.selected, _HandleVarUpdate);
		Singleton<EventManager>.Instance.AddEventListener("Coins", _HandleCoinsChanged);
		
		_unbuyableBackground.SetActive(false);
		_itemName.text = Singleton<LanguageManager>.Instance.GetById(_item.varName);
		_itemPrice.text = _item.GetPrice().ToString();
		// Running both handlers once sets affordability and the amount before any event fires.
		_HandleCoinsChanged();
		_HandleVarUpdate();
	}
	
	void OnDestroy() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener("Coins", _HandleCoinsChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(consumableVarName.selected, _HandleVarUpdate);
		}
		foreach(UIButtonDelegate btn in _buttonDelegates) {
			btn.OnClickEvent -= _HandleClick;
		}
	}
	
	/// <summary>
	/// The image button stays disabled until the blink coroutine reaches its last step.
	/// </summary>
	private void _ShowUnbuyable() {
		var _imageButton = gameObject.GetComponent<UIImageButton>();
		_imageButton.isEnabled = false;
		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.NOT_ENOUGH_COINS));
		StartCoroutine(_UnbuyableBlink(_UNBUYABLE_BLINK_AMOUNT));
	}
	
	/// <summary>
	/// Each step waits 0.12 s and then toggles the background; only turning it off counts down.
	/// Starting inactive with 2: on, off (1), on, off (0). That is four steps, about 0.48 s, before
	/// the button is re-enabled.
	/// </summary>
	private IEnumerator _UnbuyableBlink (int remainingBlinkCount) {
	    yield return new WaitForSeconds(_UNBUYABLE_BLINK_TIME);
	    if(_unbuyableBackground.activeInHierarchy) {
			_unbuyableBackground.SetActive(false);
			remainingBlinkCount--;
		} else {
			_unbuyableBackground.SetActive(true);
		}
	   
		if(remainingBlinkCount > 0) {
	    	StartCoroutine(_UnbuyableBlink(remainingBlinkCount));
		} else {
			var imageButton = gameObject.GetComponent<UIImageButton>();
			imageButton.isEnabled = true;
		}
	}
	
	private void _BuyFeedback() {
		// Pops the amount label to double width and height and tweens it back over 0.4 s; z is
		// left unchanged.
		_itemAmount.gameObject.transform.localScale = new Vector3(_origScale.x*2, _origScale.y*2, _origScale.z);
		iTween.ScaleTo(_itemAmount.gameObject, _origScale, 0.4f);
	}

	/// <summary>
	/// The default null lets Start call it directly. With a limit of 5, a count of 4 shows "x4"
	/// with the button enabled, and a count of 5 shows the localized MAX text with the button
	/// disabled.
	/// </summary>
	private	void _HandleVarUpdate(BaseEvent evt = null) {
		int count = Singleton<VarManager>.Instance.GetVar<int>(consumableVarName.selected);
		var imageButton = gameObject.GetComponent<UIImageButton>();
		if(count < _item.limit) {
			_itemAmount.text = "x" + count.ToString();
			imageButton.isEnabled = true;
		} else {
			_itemAmount.text = Singleton<LanguageManager>.Instance.GetById("MAX");
			imageButton.isEnabled = false;
		}
	}
	
	private void _HandleCoinsChanged(BaseEvent evt = null) {
		// Affordable when the price does not exceed the coins: a price of 10 with 10 coins can be
		// bought, with 9 coins it cannot.
		_buyEnabled = _item.GetPrice() <= Singleton<VarManager>.Instance.GetVar<int>("Coins");
	}

	private void _HandleClick(BaseEvent evt) {
		if(_buyEnabled) {
			_item.Buy();
			_BuyFeedback();
		} else {
			_ShowUnbuyable();
		}
	}
}
