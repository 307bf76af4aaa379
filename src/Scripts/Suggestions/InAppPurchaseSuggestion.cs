/// <summary>
/// Available only when the purchase is flagged available, the IAP manager has loaded its data and a
/// formatted price exists, and the base target checks pass.
/// </summary>
public class InAppPurchaseSuggestion : ShopItemSuggestion  {
  public InAppPurchaseSuggestion(InAppPurchase inAppPurchaseIn, ObjectiveTarget[] targets) : 
    base(inAppPurchaseIn, targets) {
    
  }

  public InAppPurchase inAppPurchase {
    get { return (InAppPurchase)shopItem; }
  }

  protected override bool _IsAvailable() {
    if (!inAppPurchase.isAvailable || !Singleton<InAppPurchaseManager>.Instance.dataLoaded ||
                         string.IsNullOrEmpty(inAppPurchase.formattedPrice)) {
      return false;
    }
    return base._IsAvailable();
  }
}
