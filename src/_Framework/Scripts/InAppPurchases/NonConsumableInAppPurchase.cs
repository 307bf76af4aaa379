/// <summary>
/// A one-time purchase tracked by a saved bool variable named after the product id. EffectPurchase
/// sets it true, and once it is true the purchase no longer reports itself available.
/// </summary>
public class NonConsumableInAppPurchase : InAppPurchase {
	public NonConsumableInAppPurchase(string productIdIn, string idIn, string groupNameIn) : base(productIdIn, productIdIn, idIn, groupNameIn) {
		Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>(productIdIn, false));
		Singleton<SaveDataManager>.Instance.RegisterVar(productIdIn);
		Singleton<SaveDataManager>.Instance.RegisterSaveEvent(productIdIn);
	}

	public override void EffectPurchase() {
		Singleton<VarManager>.Instance.SetVar<bool>(this.productId, true);
		base.EffectPurchase();
	}

	protected override bool _GetIsAvailable() {
		return !Singleton<VarManager>.Instance.GetVar<bool>(this.productId) && base._GetIsAvailable();
	}
}
