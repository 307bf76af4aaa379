/// <summary>
/// Available only when the item has a price other than -1 and the player's Coins cover it, then all
/// targets must be complete; e.g. price 50 with 40 coins fails.
/// </summary>
public class BuyableShopItemSuggestion : ShopItemSuggestion {
  public BuyableShopItemSuggestion(BuyableShopItem buyableShopItemIn, ObjectiveTarget[] targets) :
    base(buyableShopItemIn, targets) {
    
  }

  public BuyableShopItem buyableShopItem {
    get { return (BuyableShopItem)shopItem; }
  }

  protected override bool _IsAvailable() {
    if (buyableShopItem.GetPrice() == -1 || 
      buyableShopItem.GetPrice() > Singleton<VarManager>.Instance.GetVar<int>("Coins")) {
      return false;
    }
    return base._IsAvailable();
  }
}
