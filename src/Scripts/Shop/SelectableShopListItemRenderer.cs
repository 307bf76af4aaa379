/*
 * List row for items of which one per group is equipped. Equipping writes the item's varName into
 * the group var and dispatches an equipped event. Changes to either the item var or the group var
 * refresh the equipped flag and the upgrade-level indicator.
 */
using UnityEngine;
using System;

public class SelectableShopListItemRenderer : BuyableShopListItemRenderer {

	private GameObject _equippedFlag;
	private UpgradeLevel _upgradeLevel;
	
	/// <summary>
	/// Null when the item is not a SelectableShopItem.
	/// </summary>
	private SelectableShopItem selectableItem {
		get {
			return _menuItem as SelectableShopItem;
		}
	}

	protected override void _Init() {
		base._Init();
		
		// Looked up under _content, which base._Init sets, so the base call must come first.
		_equippedFlag = ZentaVel.FindChildByName(_content, "Flags/Equipped");
		_equippedFlag.SetActive(false);
		
		_upgradeLevel = GetComponentInChildren<UpgradeLevel>();
		_upgradeLevel.on = false;
	}
	
	protected override void _Cleanup() {
		base._Cleanup();
		
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(selectableItem.groupVarName, _HandleGroupVarChange);
		}
	}

	/// <summary>
	/// Reads the bought var after the base purchase, so only a buy that set it to true equips
	/// automatically.
	/// </summary>
	public override void BuyItem() {
		base.BuyItem();
		
		bool bought = Singleton<VarManager>.Instance.GetVar<bool>(selectableItem.varName);
		if(bought) {
			EquipItem();
		}
	}
	
	public void EquipItem() {
		// The group var holds a single varName, so writing this one replaces whichever item of the
		// group was equipped.
		Singleton<VarManager>.Instance.SetVar<string>(selectableItem.groupVarName, selectableItem.varName);
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SELECTABLE_SHOP_ITEM_EQUIPPED, _menuItem));
	}
	
	protected override void _UpdateFlags() {
		base._UpdateFlags();
		
		if(_equippedFlag != null) {
			_equippedFlag.SetActive(selectableItem.equipped);
		}
		if(_upgradeLevel != null) {
			_upgradeLevel.on = selectableItem.bought;
		}
	}
	
	public override void SetData (DataItem item) {
		base.SetData(item);
		
		// Called with null so the flags match the current group var right away.
		Singleton<EventManager>.Instance.AddEventListener(selectableItem.groupVarName, _HandleGroupVarChange);
		_HandleGroupVarChange(null);
	}
	
	protected virtual void _HandleGroupVarChange(BaseEvent evt) {
		_UpdateFlags();
	}
	
	protected override void _HandleVarChange(BaseEvent evt) {
		_UpdateFlags();
	}

}
