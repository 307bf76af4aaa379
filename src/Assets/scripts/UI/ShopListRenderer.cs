/*
 * Builds a scrolling shop list for one menu group inside the "Grid" child of "List". It sets the
 * title, shows only the matching header, instantiates a renderer prefab for each active item
 * between two spacer prefabs, and asks the UIRelativeTable to lay them out on its next LateUpdate.
 * Clicks and updates from each ShopListItemRenderer are forwarded to the public OnItemSelect and
 * OnItemUpdated callbacks.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShopListRenderer : MonoBehaviour
{
    public Action<ShopListItemRenderer> OnItemSelect;

    public Action<ShopListItemRenderer> OnItemUpdated;

    /// <summary>
    /// Holds the item objects that were created, without either spacer and without any prefab that
    /// produced no object.
    /// </summary>
    private ArrayList _items;

    public void SetData(MenuGroup menuGroup)
    {
        UILabel label = gameObject.GetComponentInChildren<UILabel>();
        label.text = Singleton<LanguageManager>.Instance.GetById(menuGroup.menuName);

        UIScrollView scrollView = GetComponentInChildren<UIScrollView>();

        GameObject listObject = ZentaVel.FindChildByName(gameObject, "List");
        GameObject grid = ZentaVel.FindChildByName(listObject, "Grid");

        ShopListHeader[] headers = gameObject.GetComponentsInChildren<ShopListHeader>();
        foreach (ShopListHeader header in headers)
        {
            // Only a header whose picker names this group stays visible, and all the others are
            // hidden.
            header.gameObject.SetActive(header.menuPicker.selected == menuGroup.menuName);
        }

        _items = new ArrayList();

        ArrayList activeMenuItems = new ArrayList();

        // Dividers and MenuDataItems marked inactive are dropped, and any other DataItem is kept.
        foreach (DataItem menuItem in menuGroup.menuItems)
        {
            if (menuItem is MenuDivider)
            {
                continue;
            }

            if (menuItem is MenuDataItem)
            {
                MenuDataItem menuDataItem = menuItem as MenuDataItem;
                if (!menuDataItem.isActive)
                {
                    continue;
                }
            }

            activeMenuItems.Add(menuItem);
        }

        int i = 0;

        // Add Initial Space Item
        GameObject item = null;
        string itemPath = Singleton<ResourceManager>.Instance.GetResourceByName("SHOP_SPACER");
        item = NGUITools.AddChild(grid, Resources.Load(itemPath, typeof(GameObject)) as GameObject);
        // Names get a rising numeric prefix: the first spacer gets 95, the first item 96, and so
        // on. The counter i counts only objects that were actually added.
        item.name = (i + 95) + item.name;
        i++;

        foreach (DataItem menuItem in activeMenuItems)
        {
            item = null;

            // Each item's prefab path is looked up in the ResourceManager by the item's id.
            itemPath = Singleton<ResourceManager>.Instance.GetResourceByName(menuItem.id);
            item = NGUITools.AddChild(grid, Resources.Load(itemPath, typeof(GameObject)) as GameObject);

            if (item == null)
            {
                Debug.Log("WARNING: trying to create a menu item without a renderer: " + menuItem);
                continue;
            }

            MenuItemRenderer menuItemRenderer = item.GetComponent<MenuItemRenderer>();
            if (menuItemRenderer != null)
            {
                menuItemRenderer.Init(menuItem);
                // Only ShopListItemRenderers report clicks and updates; other renderers are
                // initialized but not wired to the callbacks.
                if (menuItemRenderer is ShopListItemRenderer)
                {
                    (menuItemRenderer as ShopListItemRenderer).Clicked += _HandleClick;
                    (menuItemRenderer as ShopListItemRenderer).Updated += _HandleItemUpdate;
                }

                // Each collider container gets a UIDragScrollView, so dragging on the item scrolls
                // the list. A renderer that returns an empty array, as DranoTroShopItemRenderer
                // does, gets none.
                if (scrollView != null)
                {
                    GameObject[] collideObjects = menuItemRenderer.GetColliderContainers();
                    foreach (GameObject go in collideObjects)
                    {
                        UIDragScrollView dragScrollView = go.AddComponent<UIDragScrollView>();
                        dragScrollView.scrollView = scrollView;
                    }
                }
            }

            if (item != null)
            {
                _items.Add(item);
                item.name = (i + 95) + item.name;
                i++;
            }
        }

        // Add Final Space Item
        itemPath = Singleton<ResourceManager>.Instance.GetResourceByName("SHOP_SPACER");
        item = NGUITools.AddChild(grid, Resources.Load(itemPath, typeof(GameObject)) as GameObject);
        item.name = (i + 95) + item.name;
        // The closing spacer is stretched to ten times its height on y, which leaves extra room
        // after the last item.
        item.transform.localScale = new Vector3(1, 10, 1);
        i++;

        UIRelativeTable tableComponent = GetComponentInChildren<UIRelativeTable>();
        // Layout is deferred: the table repositions in its LateUpdate, after all the new children
        // exist.
        tableComponent.repositionNow = true;
    }

    private void _HandleClick(ShopListItemRenderer shopItemRenderer)
    {
        if (OnItemSelect != null)
        {
            OnItemSelect(shopItemRenderer);
        }
    }

    private void _HandleItemUpdate(ShopListItemRenderer shopItemRenderer)
    {
        if (OnItemUpdated != null)
        {
            OnItemUpdated(shopItemRenderer);
        }
    }
}
