/*
 * Extends the buyable renderer by finding an UpgradeLevels child in _Init and handing it the
 * item's varName in SetData, which needs _Init to have run first.
 */
using UnityEngine;

public class UpgradableShopListItemRenderer : BuyableShopListItemRenderer
{
  private UpgradeLevels _upgradeLevels;

  private UpgradableShopItem upgradableItem
  {
    get { return _menuItem as UpgradableShopItem; }
  }

  protected override void _Init()
  {
    base._Init();
    _upgradeLevels = gameObject.GetComponentInChildren<UpgradeLevels>();
  }

  public override void SetData(DataItem item)
  {
    base.SetData(item);
    _upgradeLevels.varName = upgradableItem.varName;
  }
}
