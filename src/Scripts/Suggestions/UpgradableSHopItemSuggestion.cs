/// <summary>
/// Appends the current upgrade level, read from the int var named by the item's varName, to the
/// text and image keys, so id "X" at level 2 uses "X2". The upgrade button text replaces the plain
/// buy text.
/// </summary>
public class UpgradableShopItemSuggestion : BuyableShopItemSuggestion {
  public UpgradableShopItemSuggestion(UpgradableShopItem upgradableShopItemIn, ObjectiveTarget[] targets) :
    base(upgradableShopItemIn, targets) {
  }
  public UpgradableShopItem upgradableShopItem {
    get { return (UpgradableShopItem)shopItem; }
  }
  protected override string _GetId() {
    return base._GetId() + Singleton<VarManager>.Instance.GetVar<int>(upgradableShopItem.varName);
  }
  protected override string _GetBuyButtonText() {
    return Singleton<LanguageManager>.Instance.GetById("SUGGESTION_BUY_UPGRADE");   
  }

}
