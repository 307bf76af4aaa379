/*
 * Base shop item view. _Init finds the labels, optional overlays and click delegates. SetData
 * localizes the labels, adds the icon, subscribes to the item's var and shows the locked overlay.
 * Clicks go out through OnClickEvent as a GuiEvent CLICK carrying this renderer. Setting selected
 * calls Show or Hide, which subclasses extend.
 */
using UnityEngine;

public class ShopItemRenderer : MenuItemRenderer {
	public delegate void ClickEventHandler(BaseEvent evt);
	
	public event ClickEventHandler OnClickEvent;
	
	protected UILabel itemName;
	protected UILabel itemDescription;
	private GameObject _lockedOverlay;
	private GameObject _selectGraphic;
	private UILabel _lockedText;
	
	protected GameObject iconContainer;
	
	private UIRelativeTable _table;
	
	private UIButtonDelegate[] _buttonDelegates;
	protected bool _selected;
	
	protected override void _Init() {
		itemName = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "ItemName");
		itemDescription = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "ItemDescription");
        iconContainer = ZentaVel.FindChildByName(gameObject, "IconContainer");

		// The Locked and Selected children are optional; every later use is null-checked.
		_lockedOverlay = ZentaVel.FindChildByName(gameObject, "Locked");													
		_selectGraphic = ZentaVel.FindChildByName(gameObject, "Selected");
		if(_lockedOverlay != null) {
			_lockedText = ZentaVel.FindInChildrenByName<UILabel>(_lockedOverlay, "Label");
		}
		if(_selectGraphic != null) {
			_selectGraphic.SetActive(_selected);
		}
		
		// When no child has a delegate, one is added to the root so the item is still clickable.
		_buttonDelegates = gameObject.GetComponentsInChildren<UIButtonDelegate>();
		if(_buttonDelegates.Length == 0) {
			_buttonDelegates = new UIButtonDelegate[] {gameObject.AddComponent<UIButtonDelegate>()};
		}

		foreach(UIButtonDelegate btn in _buttonDelegates) {
			btn.OnClickEvent += _HandleClick;
		}
        
		Singleton<EventManager>.Instance.AddEventListener("SELECTED_LANGUAGE", _HandleLanguageChanged);
	}
	
	protected override void _Cleanup() {
		foreach(UIButtonDelegate btn in _buttonDelegates) {
			btn.OnClickEvent -= _HandleClick;
		}
		
		if(Singleton<EventManager>.exists) {
			// Reads shopItem.varName, so _menuItem must still hold a ShopItem at teardown.
			Singleton<EventManager>.Instance.RemoveEventListener(shopItem.varName, _HandleVarChange);
			Singleton<EventManager>.Instance.RemoveEventListener("SELECTED_LANGUAGE", _HandleLanguageChanged);
		}
	}

	protected void _DispatchClickEvent(BaseEvent evt) {
		// There is no null check here, so OnClickEvent needs a subscriber before the first click.
		OnClickEvent(evt);
	}
	
	private void _HandleClick(BaseEvent evt) {
		_DispatchSelect();
	}

	protected void _DispatchSelect() {
		_DispatchClickEvent(new GuiEvent(GuiEvent.CLICK, this));
	}
	
	/// <summary>
	/// Setting selected always runs Show or Hide, even when the value does not change.
	/// </summary>
	public bool selected {
		get {
			return _selected;
		}
		set {
			_selected = value;
			if(_selected) {
				Show();
			} else {
				Hide();
			}
		}
	}

	public virtual void Show() {
		if(_selectGraphic != null) {
			_selectGraphic.SetActive(_selected);
		}
	}
	
	public virtual void Hide() {
		if(_selectGraphic != null) {
			_selectGraphic.SetActive(_selected);
		}
	}
	/// <summary>
	/// Finds the parent UIRelativeTable once, caches it and asks it to reposition; it logs and
	/// returns when there is none.
	/// </summary>
	private void _HandleTweenUpdate() {
		if(_table == null) {
			_table = NGUITools.FindInParents<UIRelativeTable>(gameObject);
			if(_table == null) {
				Debug.Log("WARNING: UIRelativeTable not found in parent " + name);
				return;
			}
		}
		_table.repositionNow = true;
	}
	
	public override void SetData (DataItem menuItem) {
		base.SetData(menuItem);
		
		// Labels are set before the subclass code that follows base.SetData, so subclasses can
		// overwrite them.
		_HandleLanguageChanged();
		
		_AddIcon();
		// The check keeps repeated SetData calls, such as reloads, from subscribing the same
		// handler twice.
		if(!Singleton<EventManager>.Instance.HasEventListener(shopItem.varName, _HandleVarChange)) {
			Singleton<EventManager>.Instance.AddEventListener(shopItem.varName, _HandleVarChange);
		}
		
		// Syncs state to the var's current value without waiting for an event.
		_HandleVarChange(null);
		if(_lockedText != null) {
			_lockedText.text = Singleton<LanguageManager>.Instance.GetById(shopItem.varName + "LOCKED");
		}
		if(_lockedOverlay != null) {
			_lockedOverlay.SetActive(shopItem.locked);
		}
	}
	
	protected virtual void _HandleLanguageChanged(BaseEvent e = null) {
		_UpdateLabels();
	}
	
	protected void _UpdateLabels() {
		if(itemName != null) {
			itemName.text = Singleton<LanguageManager>.Instance.GetById(shopItem.varName);
		}
		
		if(itemDescription != null) {
			itemDescription.text = Singleton<LanguageManager>.Instance.GetById(shopItem.varName + "DESCRIPTION");
		}
	}
	
	/// <summary>
	/// Adds nothing when no resource is registered for "&lt;varName&gt;_ICON". Each call adds
	/// another copy.
	/// </summary>
	protected virtual void _AddIcon() {
		string resource = Singleton<ResourceManager>.Instance.GetResourceByName(shopItem.varName + "_ICON");
		if(resource != null) {
			// Add icon
			GameObject iconCopy = NGUITools.AddChild(
				iconContainer, (GameObject) Resources.Load(resource, typeof(GameObject)));
			// Nested panels are stripped and the layer matched so the copy draws as part of this
			// item.
			_RemoveUIPanels(iconCopy);
			ZentaVel.SetLayerRecursively(iconCopy, gameObject.layer);

		}
	}

	protected virtual void _HandleVarChange(BaseEvent evt) {
	}
	
	public ShopItem shopItem {
		get {
			return _menuItem as ShopItem;
		}
	}

	/// <summary>
	/// One entry per UIButtonDelegate found, or the root alone when there are none; two delegates
	/// give two entries.
	/// </summary>
	public override GameObject[] GetColliderContainers() {
		UIButtonDelegate[] btns = gameObject.GetComponentsInChildren<UIButtonDelegate>();
		GameObject[] colliderContainers = new GameObject[btns.Length == 0 ? 1 : btns.Length];
		if(btns.Length == 0) {
			colliderContainers[0] = gameObject;
		} else {
			for(int i = 0;i < btns.Length;i++) {
				colliderContainers[i] = btns[i].gameObject;
			}
		}
		return colliderContainers;
	}
}
