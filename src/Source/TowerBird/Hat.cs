/*
 * A wardrobe hat whose visibility and lock each follow an optional Objective; a null objective
 * leaves it always active or never locked.
 */
using UnityEngine;

public class Hat : SelectableShopItem
{
	private Objective _activeObjective;
	private Objective _unlockObjective;
	
	public Hat(string idIn, int priceIn, Objective activeObjectiveIn, Objective unlockObjectiveIn, bool isInAppPurchaseItemIn) : base(idIn, priceIn, "SelectedHat", "SelectableBuyShopItem", isInAppPurchaseItemIn)
	{
		_activeObjective = activeObjectiveIn;
		_unlockObjective = unlockObjectiveIn;
	}
	
	// shown in the wardrobe only once its objective is met
	public override bool isActive
	{
		get { return _activeObjective == null || _activeObjective.isCompleted; }
	}
	
	/// <summary>
	/// Locked only while an unlock objective exists and is not yet completed.
	/// </summary>
	public override bool locked
	{
		get { return _unlockObjective != null && !_unlockObjective.isCompleted; }
	}
}
