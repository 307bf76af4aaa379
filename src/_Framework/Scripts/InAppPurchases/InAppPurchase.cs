/*
 * Base class for a store product. MakePurchase only raises the Purchase event with the product id
 * for a listener to act on, while EffectPurchase applies the granted result once a purchase
 * succeeds. Subclasses override EffectPurchase and call the base last, so their variable changes
 * are in place before the PURCHASE shop event goes out.
 */
using System;

public class InAppPurchase : ShopItem {
	public event Action<string> Purchase;
	public string productId {
		get;
		private set;
	}
	public string groupName {
		get;
		private set;
	}
	public bool isAvailable {
		get {
			return this._GetIsAvailable();
		}
	}
	public bool isEnabled {
		get {
			return this._GetIsEnabled();
		}
	}

	public string title;
	public string description;
	public string price;
	public string currencySymbol;
	public string currencyCode;
	public string formattedPrice;

	public InAppPurchase(string productIdIn, string varNameIn, string idIn, string groupNameIn = null) : base(varNameIn, idIn) {
		this.productId = productIdIn;
		this.groupName = groupNameIn;
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>(productId + "_FirstTime", false));
	}

	public void MakePurchase() {
		if(this.Purchase != null) {
			this.Purchase(productId);
		}
	}
	
	public virtual void EffectPurchase() {
		if(!Singleton<VarManager>.Instance.GetVar<bool>("PURCHASED_IAP")) {
			Singleton<VarManager>.Instance.SetVar<bool>("PURCHASED_IAP", true);
		}
		Singleton<EventManager>.Instance.DispatchEvent(new ShopEvent(ShopEvent.PURCHASE, this.currencyCode, this.price, this.productId));
	}

	/// <summary>
	/// Availability and enabled state are false whenever no InAppPurchaseManager exists; subclasses
	/// can add conditions.
	/// </summary>
	protected virtual bool _GetIsAvailable() {
		return Singleton<InAppPurchaseManager>.exists && Singleton<InAppPurchaseManager>.Instance.isAvailable;
	}

	protected virtual bool _GetIsEnabled() {
		return Singleton<InAppPurchaseManager>.exists && Singleton<InAppPurchaseManager>.Instance.isEnabled;
	}
}
