/*
 * Models shop entries whose text, price and ownership are read from shared singletons instead of
 * being stored on the item. ShopItem looks up display text through LanguageManager, keyed by
 * varName. BuyableShopItem adds a saved "seen" flag and a Buy flow: it checks Coins against
 * GetPrice, calls _PreBuy, moves the price from Coins to CoinsSpent, then calls _PostBuy.
 * Subclasses supply the price and the hooks, and consumables add a quantity limit. ShopItemUpgrade
 * stands apart and reads a level var to index its own cost table.
 */
using System;
using UnityEngine;

[Serializable]
public class ShopItem: MenuDataItem {
    public string varName;

    public ShopItem(string varNameIn, string idIn) : base(idIn) {
      varName = varNameIn;
    }

    //RETURN if it's locked
    public virtual bool locked {
      get{ return false; }
    }

    //RETURN the name from the language
    public virtual string itemName {
      get{ return Singleton<LanguageManager>.Instance.GetById(varName); }
    }

    //RETURN the description from the language
    public virtual string itemDescription {
      // The key is varName with "DESCRIPTION" appended, so an item "X" reads "XDESCRIPTION".
      get{ return Singleton<LanguageManager>.Instance.GetById(varName + "DESCRIPTION"); }
    }
}

[Serializable]
public class ShopItemUpgrade {
  public string upgradeVarName;
  public int[] costsPerLevel;

  public ShopItemUpgrade(string upgradeVarNameIn, int[] costsPerLevelIn) {
    upgradeVarName = upgradeVarNameIn;
    costsPerLevel = costsPerLevelIn;
  }

  public int costs {
    get {
      int amount = Singleton<VarManager>.Instance.GetVar<int>(upgradeVarName);
      // The level var indexes the cost table, and -1 marks that no further level exists; with
      // three costs, level 3 returns -1.
      return (amount < costsPerLevel.Length) ? costsPerLevel[amount] : -1;
    }
  }
}

[Serializable]
public class BuyableShopItem: ShopItem {
  /// <summary>
  /// Appended to varName, this forms the key of each item's persisted seen flag.
  /// </summary>
  public static string SEEN = "_SEEN";

  public BuyableShopItem(string varNameIn, string idIn) : base(varNameIn, idIn) {
    //Create seen var
    Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>(varName + SEEN, false));
    Singleton<SaveDataManager>.Instance.RegisterVar(varName + SEEN);
    Singleton<SaveDataManager>.Instance.RegisterSaveEvent(varName + SEEN);
  }
  
  //DISMISS any new notification that may of appeared for this item
  public void Select() {
    // Only available items are marked seen, so an item that is unaffordable and not owned keeps
    // its notification.
    if (available) {
      Singleton<VarManager>.Instance.SetVar<bool>(varName + SEEN, true);
    }
  }

  //PURCHASE this object
  public virtual void Buy() {
    // The price is read once, before _PreBuy runs, because subclass hooks raise counts or levels
    // that GetPrice depends on; the amount charged stays the pre-purchase price.
    int price = GetPrice();
    int coins = Singleton<VarManager>.Instance.GetVar<int>("Coins");
    if (coins >= price) {
      _PreBuy();
      Singleton<VarManager>.Instance.AddToVar<int>("Coins", -price);
      Singleton<VarManager>.Instance.AddToVar<int>("CoinsSpent", price);
      _PostBuy();
    }
  }

  protected virtual void _PreBuy() {
    // Subclasses call this before changing their own state, so GetPrice here still returns the
    // price being paid.
    Singleton<EventManager>.Instance.DispatchEvent(new ShopEvent(ShopEvent.PURCHASE, "Coins", 
      GetPrice().ToString(), varName));
  }

  protected virtual void _PostBuy() {
  }

  //GET cost price
  public virtual int GetPrice() {
    return 0;
  }

  //RETURN if is available
  public bool available {
    // An item counts as available if it can be bought right now (positive price, enough coins, not
    // locked) or if it is already owned.
    get{ return (availableToBuy && buyable) || bought; }
  }

  //RETURN if it is available to buy
  public virtual bool availableToBuy {
    // A price of zero or below, including the -1 "no more levels" value, means the item cannot be
    // bought.
    get{ return GetPrice() > 0; }
  }

  //RETURN if is buyable
  public bool buyable {
    get{ return GetPrice() <= Singleton<VarManager>.Instance.GetVar<int>("Coins") && !locked; }
  }

  //RETURN if is bought
  public virtual bool bought {
    get{ return false; }
  }

  //RETURN if it has been seen already
  public bool seen {
    get{ return Singleton<VarManager>.Instance.GetVar<bool>(varName + SEEN); }
  }
}

[Serializable]
public class ConsumableShopItem: BuyableShopItem {
  public int costs;

  /// <summary>
  /// The default limit of -1 means there is no cap on how many can be owned.
  /// </summary>
  public ConsumableShopItem(string varNameIn, int costsIn, int limitIn = -1, 
    string idIn = "ConsumableShopItem") : base(varNameIn, idIn) {
    costs = costsIn;
    limit = limitIn;
  }

  //GET/SET limit of total items of this type possesed
  public int limit {get;private set;}

  //GET cost price
  public override int GetPrice() {
    return costs;
  }

  public override void Buy() {
    // The cap is compared with the owned count stored under varName; with a limit of 3 and a count
    // of 3, the purchase is skipped.
    if (limit == -1 || limit > Singleton<VarManager>.Instance.GetVar<int>(varName)) {
      base.Buy();
    }
  }

  protected override void _PreBuy() {
    base._PreBuy();
    // The owned count rises before coins are deducted, as part of the pre-buy step.
    Singleton<VarManager>.Instance.AddToVar<int>(varName, 1);
  }
}

[Serializable]
public class MissionUnlockShopItem: BuyableShopItem {

  public MissionUnlockShopItem(string varNameIn, string idIn = "MissionUnlockShopItem") : 
    base(varNameIn, idIn) {
  }

  public override int GetPrice() {
    Mission mission = Singleton<MissionManager>.Instance.GetMissionByVarName(varName);
    // Each point of mission value costs 5000, so a missionValue of 2 gives 10000. If no mission is
    // found the price is 0, which makes availableToBuy false.
    return (mission == null) ? 0 : (mission.missionValue * 5000);
  }

  protected override void _PostBuy() {
    base._PostBuy();
    
    Mission mission = Singleton<MissionManager>.Instance.GetMissionByVarName(varName);
    
    // A purchase made for a missing mission only charges the price, with nothing to finish.
    if (mission != null) {
      //Force finish the mission
      Singleton<MissionManager>.Instance.ForceFinishMission(mission);
    }
  }
}

[Serializable]
public class SingleBuyShopItem: BuyableShopItem {
  public int costs;

  public SingleBuyShopItem(string varNameIn, int costsIn, string idIn = "SingleBuyShopItem") : 
    base(varNameIn, idIn) {
    costs = costsIn;
  }

  //GET cost price
  public override int GetPrice() {
    return costs;
  }
}
