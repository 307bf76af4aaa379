/*
 * Rebuilds a scrollable list from a menu group. Each call destroys the previous children, loads
 * one prefab per item by its resource name, and initialises it. Shop-item clicks are wired to a
 * single-selection handler, and every collider container can drag the assigned scroll view. The
 * created objects are kept in _items so that the next rebuild or Cleanup can destroy them.
 */
using UnityEngine;
using System.Collections;

public class SubMenu : MonoBehaviour {
	public UIScrollView draggablePanel;
	
	private ShopItemRenderer _selectedItem = null;
	/// <summary>
	/// Null before the first CreateSubMenu and after each clear.
	/// </summary>
	private ArrayList _items;
	
	// ================================================================================================================
	// PUBLIC -----------------------------------------------------------------------------------------------------------
	
	public void CreateSubMenu(MenuGroup menuGroup) {
		_ClearTable();
		_items = new ArrayList();
		int num = 0;
		foreach(DataItem item in menuGroup.menuItems) {
			// Skipped entries do not use up a sort number, so numbering stays consecutive.
			if(item is MenuDataItem && ((MenuDataItem)item).isActive == false) {
				continue;
			}

			GameObject renderer = null;

			string rendererPath = Singleton<ResourceManager>.Instance.GetResourceByName(item.id);

			renderer = NGUITools.AddChild(gameObject, (GameObject)Resources.Load(rendererPath, typeof(GameObject)));
            ZentaVel.SetLayerRecursively(renderer, gameObject.layer);
			
			if(renderer == null) {
				Debug.Log("WARNING: trying to create a menu item without a renderer: " + item);
				continue;
			}
			
			MenuItemRenderer r = renderer.GetComponent<MenuItemRenderer>();
			if(r != null) {
				r.Init(item);
				
				// Listen for provided events
				if(r is ShopItemRenderer) {
					((ShopItemRenderer)r).OnClickEvent += _HandleClick;
				}
				
				if(draggablePanel != null) {
					GameObject[] containers = r.GetColliderContainers();
					foreach(GameObject container in containers) {
						UIDragScrollView scrollView = container.AddComponent<UIDragScrollView>();
						scrollView.scrollView = draggablePanel;
					}
				}
			}
			
			if(renderer != null) {
				_items.Add(renderer);
				// With the first kept item named "95Item", the second becomes "96Item", and so on
				// in list order.
				renderer.name = (num+95) + renderer.name;	// hack so ui elements are sorted in correct order - 95 is arbitrary
				num++;
			}
		}
		
		// Reposition table elements
		UIRelativeTable table = GetComponent<UIRelativeTable>();
		// Expects a UIRelativeTable on this object; the flag makes it lay out the new children.
		table.repositionNow = true;
	}
	
	public void Cleanup() {
		_ClearTable();
		
		// Requires draggablePanel and its vertical scroll bar to be assigned.
		draggablePanel.verticalScrollBar.value = 0; 
	}
	
	// ================================================================================================================
	// PRIVATE ----------------------------------------------------------------------------------------------------------
	
	private void _ClearTable() {
		if(_items != null) {
			// Destroy any item it had already created
			foreach(GameObject item in _items) {
				if(item != null) {
					// Deactivating hides the item at once, since Unity's Destroy only takes effect
					// at the end of the frame.
					item.SetActive(false);
					Destroy(item);
				}
			}
			
			_items = null;
		}
	}

	private void _HandleClick(BaseEvent evt) {
		// De-select the previously selected item
		if(_selectedItem != null) {
			// The previous item is always deselected first, so at most one item is ever marked
			// selected.
			_selectedItem.selected = false;
		}
		
		// Store the new item, or unselect the current one if it was tapped twice
		ShopItemRenderer item = evt.data as ShopItemRenderer;
		if(item != _selectedItem) {
			_selectedItem = item;
		} else {
			_selectedItem = null;
		}
		
		// Select the new item
		if(_selectedItem != null) {
			_selectedItem.selected = true;
		}
	}
}
