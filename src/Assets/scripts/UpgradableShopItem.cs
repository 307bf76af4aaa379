/*
 * Sells an item in levels. The int var named varName holds the current level, which indexes costs
 * for the price; each purchase raises it by one and dispatches upgrade events. A negative level or
 * an unfinished unlock objective marks the item locked. Reaching costs.Length marks it maxed out,
 * which is also what bought reports.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UpgradableShopItem: BuyableShopItem {
  public int[] costs;
  Objective _unlockedObjective;

  public UpgradableShopItem(string varNameIn, int[] costsIn, 
    List<ObjectiveTarget> unlockTargetsIn=null, string idIn = "UpgradableShopItem") : 
    base(varNameIn, idIn) {
    costs = costsIn;
    // Without unlock targets there is no objective, so only a negative level can lock the item.
    if (unlockTargetsIn != null) {
      _unlockedObjective = new Objective(varNameIn, true);
      foreach (ObjectiveTarget target in unlockTargetsIn) {
        _unlockedObjective.AddTarget(target);
      }
    }
  }
  
  //GET cost price
  public override int GetPrice() {
    int level = Singleton<VarManager>.Instance.GetVar<int>(varName);
    // A negative (locked) level is clamped to 0, so a locked item still reports its first price.
    if (level < 0) {
      level = 0;
    }
    // With costs {100,200,300}, level 1 costs 200 and level 3 returns -1, which blocks further
    // buying.
    return (level >= 0 && level < costs.Length) ? costs[level] : -1;
  }

  protected override void _PreBuy() {
    base._PreBuy();
    Singleton<VarManager>.Instance.AddToVar<int>(varName, 1);
    Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.POWERUP_UPGRADED, varName));
    //Check if maxed out
    if (Singleton<VarManager>.Instance.GetVar<int>(varName) >= costs.Length) {
      Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.POWERUP_UPGRADED_TO_MAX, varName));
    }

    //Update the last bought powerup (required for the tutorials)
    Singleton<VarManager>.Instance.SetVar<string>("LastBoughtPowerUp", varName);
  }

  //RETURN if is maxed out
  public bool maxedOut {
    get{ return (Singleton<VarManager>.Instance.GetVar<int>(varName) == costs.Length); }
  }

  //RETURN if this item is locked
  public override bool locked {
    get{ return (Singleton<VarManager>.Instance.GetVar<int>(varName) < 0) || 
        (_unlockedObjective != null && !_unlockedObjective.isCompleted); }
  }

  //RETURN if is bought
  public override bool bought {
    get{ return maxedOut; }
  }

  //RETURN the description from the language for the appropriate level
  public override string itemDescription {
    get {
      if (locked) {
        // Locked items use the "DESCRIPTION-1" key. Otherwise the level var's string is appended,
        // so level 2 reads varName + "DESCRIPTION2".
        return Singleton<LanguageManager>.Instance.GetById(varName + "DESCRIPTION-1");
      }
      return Singleton<LanguageManager>.Instance.GetById(varName + "DESCRIPTION" + 
        Singleton<VarManager>.Instance.GetVarString(varName));
    }
  }
}
