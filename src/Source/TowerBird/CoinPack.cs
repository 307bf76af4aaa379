/*
 * A consumable purchase that grants coins. It adds the granted amount to the CoinsPurchased
 * counter, then runs the base purchase effect.
 */
using UnityEngine;

public class CoinPack : ConsumableInAppPurchase
{
	public CoinPack(string productIdIn, int coinAmount, string groupNameIn) : base(productIdIn, "Coins", coinAmount, "InAppPurchaseShopItem", groupNameIn)
	{
	}
	
	public override void EffectPurchase()
	{
		VarManager.Instance.AddToVar<int>("CoinsPurchased", consumableAddition);
		base.EffectPurchase();
	}
}
