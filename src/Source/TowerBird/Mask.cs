/*
 * A wardrobe mask whose visibility and lock each follow an optional Objective, where null means
 * active or unlocked, and which carries a fixed inFrontOfHat flag.
 */
using UnityEngine;

public class Mask : SelectableShopItem
{
	private bool _inFrontOfHat;
	private Objective _activeObjective;
	private Objective _unlockObjective;
	
	public Mask(string idIn, int priceIn, bool inFrontOfHatIn, Objective activeObjectiveIn, Objective unlockObjectiveIn, bool isInAppPurchaseItemIn) : base(idIn, priceIn, "SelectedMask", "SelectableBuyShopItem", isInAppPurchaseItemIn)
	{
		_inFrontOfHat = inFrontOfHatIn;
		_activeObjective = activeObjectiveIn;
		_unlockObjective = unlockObjectiveIn;
	}
	
	public bool inFrontOfHat { get { return _inFrontOfHat; } }
	
	// shown in the wardrobe only once its objective is met
	public override bool isActive
	{
		get { return _activeObjective == null || _activeObjective.isCompleted; }
	}
	
	/// <summary>
	/// Locked only while an unlock objective exists and is still incomplete.
	/// </summary>
	public override bool locked
	{
		get { return _unlockObjective != null && !_unlockObjective.isCompleted; }
	}
}
