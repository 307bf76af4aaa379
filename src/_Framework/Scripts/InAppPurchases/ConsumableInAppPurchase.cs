/// <summary>
/// A repeatable purchase. Each EffectPurchase adds consumableAddition to the int variable
/// consumableVarName and increments a saved counter named productId plus "_PURCHASES", which is
/// registered at 0. For example, an addition of 100 raises the target variable by 100 and the
/// counter by 1 per purchase.
/// </summary>
public class ConsumableInAppPurchase : InAppPurchase {
	public const string PURCHASES_SUFFIX = "_PURCHASES";
	
	public string consumableVarName {
		get;
		private set;
	}

	public int consumableAddition {
		get;
		private set;
	}

	public ConsumableInAppPurchase(string productIdIn, string consumableVarNameIn, int consumableAdditionIn, string idIn, string groupNameIn) : base(productIdIn, productIdIn, idIn, groupNameIn) {
		this.consumableVarName = consumableVarNameIn;
		this.consumableAddition = consumableAdditionIn;
		Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>(productIdIn + ConsumableInAppPurchase.PURCHASES_SUFFIX, 0));
		Singleton<SaveDataManager>.Instance.RegisterVar(productIdIn + ConsumableInAppPurchase.PURCHASES_SUFFIX);
	}

	public override void EffectPurchase() {
		Singleton<VarManager>.Instance.AddToVar<int>(this.consumableVarName, this.consumableAddition);
		Singleton<VarManager>.Instance.AddToVar<int>(this.productId + ConsumableInAppPurchase.PURCHASES_SUFFIX, 1);
		base.EffectPurchase();
	}
}
