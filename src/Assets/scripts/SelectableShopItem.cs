using UnityEngine;
using System;

[Serializable]
public class SelectableShopItem : BuyableShopItem {
  int _price;
  string _groupVarName;
  bool _isInAppPurchaseItem;
  
  public SelectableShopItem(string varNameIn, int priceIn, string groupVarNameIn, string idIn, 
    bool isInAppPurchaseItemIn=false) : base(varNameIn, idIn) {
    _price = priceIn;
    _groupVarName = groupVarNameIn;
    _isInAppPurchaseItem = isInAppPurchaseItemIn;

    // Free items start bought unless they come from an IAP. A free IAP item starts unbought.
    bool boughtByDefault = _price == 0 && !isInAppPurchaseItemIn;
    Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>(varNameIn, boughtByDefault));
    Singleton<SaveDataManager>.Instance.RegisterVar(varNameIn);
  }

  //GET group var name which this item belongs to
  public string groupVarName {
    get{ return _groupVarName; }
  }

  //GET if it comes from an IAP
  public bool isInAppPurchaseItem {
    get{ return _isInAppPurchaseItem; }
  }

  //GET if its been equipped
  public bool equipped {
    // Equipped when the group var holds this item's varName, so each group has at most one
    // equipped item.
    get{ return Singleton<VarManager>.Instance.GetVar<string>(groupVarName) == varName; }
  }

  //GET if it's been bought
  public override bool bought {
    get{ return Singleton<VarManager>.Instance.GetVar<bool>(varName); }
  }

  protected override void _PreBuy() {
    base._PreBuy();
    // Marked bought after base._PreBuy has dispatched the event, so the event still carries the
    // real price.
    Singleton<VarManager>.Instance.SetVar<bool>(varName, true);
  }

  //GET cost price
  public override int GetPrice() {
    // Returns -1 once bought, so availableToBuy is false and no buy button is shown.
    return bought ? -1 : _price;
  }
}
