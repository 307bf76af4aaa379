/*
 * Shows a statistics entry's name and description and refreshes them when the language changes or
 * when the event named by the item's varName fires. _Init finds the labels and hides whichever
 * background the item does not use. SetData subscribes to the var event and fills the labels at
 * once, and _Cleanup removes both listeners.
 */
using UnityEngine;

public class StatisticsItemRenderer : MenuItemRenderer
{
  protected UILabel itemName;
  protected UILabel itemDescription;

  private StatisticsItem statisticsItem
  {
    get { return _menuItem as StatisticsItem; }
  }

  protected override void _Init()
  {
    itemName = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "ItemName");
    itemDescription = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "ItemDescription");
    if (statisticsItem.useLightBackground)
    {
      GameObject selectBG = ZentaVel.FindChildByName(gameObject, "BackgroundDark");
      selectBG.SetActive(false);
    }
    else
    {
      GameObject selectBG = ZentaVel.FindChildByName(gameObject, "BackgroundLight");
      selectBG.SetActive(false);
    }

    // make sure we're listening to language changes
    Singleton<EventManager>.Instance.AddEventListener("SELECTED_LANGUAGE", _UpdateLabel);
  }

  protected override void _Cleanup()
  {
    // stop listening to language changes
    if (Singleton<EventManager>.exists)
    {
      Singleton<EventManager>.Instance.RemoveEventListener("SELECTED_LANGUAGE", _UpdateLabel);
      // The var listener exists only after SetData, so it is removed only when an item has been
      // set.
      if (statisticsItem != null)
        Singleton<EventManager>.Instance.RemoveEventListener(statisticsItem.varName, _HandlevarChange);
    }
  }

  public override void SetData(DataItem menuItem)
  {
    base.SetData(menuItem);

    Singleton<EventManager>.Instance.AddEventListener(statisticsItem.varName, _HandlevarChange);
    _HandlevarChange(null);
  }

  public override GameObject[] GetColliderContainers()
  {
    // The whole item acts as the drag area for a scroll view.
    GameObject[] list =
    {
      gameObject
    };
    return list;
  }

  protected virtual void _HandlevarChange(BaseEvent evt)
  {
    _UpdateLabel();
  }

  private void _UpdateLabel(BaseEvent e = null)
  {
    // Needs the labels found in _Init and an item set through SetData.
    itemName.text = statisticsItem.GetName();
    itemDescription.text = statisticsItem.GetDescription();
  }
}
