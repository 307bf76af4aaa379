/// <summary>
/// A one-time purchase that also adds increaserAddition to the int variable increaserVarName, which
/// it registers for saving. The addition is made only while the owned flag is still false, before
/// the base call sets it, so repeating EffectPurchase adds nothing.
/// </summary>
public class NonConsumableIncreaserInAppPurchase : NonConsumableInAppPurchase {
	public string increaserVarName {
		get; 
		private set;
	}
	public int increaserAddition {
		get;
		private set;
	}

	public NonConsumableIncreaserInAppPurchase(string productIdIn, string increaserVarNameIn, int increaserAdditionIn, string idIn, string groupNameIn) : base(productIdIn, idIn, groupNameIn) {
		this.increaserVarName = increaserVarNameIn;
		this.increaserAddition = increaserAdditionIn;
		Singleton<SaveDataManager>.Instance.RegisterVar(this.increaserVarName);
		Singleton<SaveDataManager>.Instance.RegisterSaveEvent(this.increaserVarName);
	}

	public override void EffectPurchase() {
		if(!Singleton<VarManager>.Instance.GetVar<bool>(this.productId)) {
			Singleton<VarManager>.Instance.AddToVar<int>(this.increaserVarName, this.increaserAddition);
		}
		base.EffectPurchase();
	}
}
