/*
 * A non-consumable purchase that, on first purchase, applies a list of variable changes: int
 * values are added to their variables and bool values are set.
 */
using System;

/// <summary>
/// Pairs a variable name with a boxed value; only int and bool values have an effect.
/// </summary>
public struct VarValuePair {
	public string varName;
	public object varValue;
	
	public VarValuePair(string varNameIn, object varValueIn) {
		this.varName = varNameIn;
		this.varValue = varValueIn;
	}
}

public class InAppPurchasePack : NonConsumableInAppPurchase {
	private VarValuePair[] _varValuePairs;
	

	public InAppPurchasePack(string productIdIn, string idIn, string groupNameIn, VarValuePair[] varValuePairsIn) : base(productIdIn, idIn, groupNameIn) {
		this._varValuePairs = varValuePairsIn;
	}

	public override void EffectPurchase() {
		// Checked before base.EffectPurchase sets the owned flag, so a repeat call grants nothing
		// again.
		if(!Singleton<VarManager>.Instance.GetVar<bool>(this.productId)) {
			for(int i = 0; i < this._varValuePairs.Length; ++i) {
				Type varValueType = this._varValuePairs[i].varValue.GetType();
				if(varValueType == typeof(int)) {
					Singleton<VarManager>.Instance.AddToVar<int>(this._varValuePairs[i].varName, (int)this._varValuePairs[i].varValue);
				}
				else if(varValueType == typeof(bool)) {
					Singleton<VarManager>.Instance.SetVar<bool>(this._varValuePairs[i].varName, (bool)this._varValuePairs[i].varValue);
				}
			}
		}
		base.EffectPurchase();
	}
}
