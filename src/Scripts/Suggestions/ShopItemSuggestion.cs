/// <summary>
/// Uses the shop item's varName as the suggestion id. Buy and purchased button texts come from
/// fixed language ids, and subclasses can override both.
/// </summary>
public class ShopItemSuggestion : Suggestion {
  private ShopItem _shopItem;

  public ShopItemSuggestion(ShopItem shopItemIn, ObjectiveTarget[] targets) : 
    base(shopItemIn.varName, targets) {
    _shopItem = shopItemIn;
  }

  public ShopItem shopItem {
    get { return _shopItem; }
  }
  
  public string buyButtonText {
    get {
      return _GetBuyButtonText();
    }
  }

  public string boughtText {
    get {
      return _GetBoughtText();
    }
  }

  protected virtual string _GetBuyButtonText() {
    return Singleton<LanguageManager>.Instance.GetById("SUGGESTION_BUY");   
  }
  protected virtual string _GetBoughtText() {
    return Singleton<LanguageManager>.Instance.GetById("PURCHASED");   
  }
}
