/*
 * Base list row renderer. A press and release on the root UIDelegateButton count as a click only
 * when the row is unselected and the touch moved less than RELEASE_TRESHOLD; the click is reported
 * through Clicked. Selecting shifts Content by a fixed offset, hides the Button child and calls
 * _UpdateFlags for subclasses. SetData adds the icon and subscribes to the item's var.
 */
using UnityEngine;
using System;

public class ShopListItemRenderer : MenuItemRenderer {
	
	/// <summary>
	/// The largest press-to-release move, in UICamera touch position units, that still counts as a
	/// tap.
	/// </summary>
	private const int RELEASE_TRESHOLD = 35;
	
	#region Events
	/// <summary>
	/// Raised when the renderer needs to update its price after a change
	/// </summary>
	public Action<ShopListItemRenderer> Updated;
	
	/// <summary>
	/// Raised on click.
	/// </summary>
	public Action<ShopListItemRenderer> Clicked;

	#endregion Events
	
	private bool _selected;
	
	protected GameObject _button;
	protected GameObject _selectGraphic;
	protected GameObject _content;
	protected GameObject _iconContainer;
	
	private UIDelegateButton _buttonDelegate;
	/// <summary>
	/// Applied to Content while selected, moving it 5 left and 5 up in local space.
	/// </summary>
	private Vector3 _contentOffset = new Vector3(-5, 5f, 0);
	
	#region Getter & Setter
	public bool selected {
		get {
			return _selected;
		}
		set {
			_selected = value;
			// Every assignment runs _UpdateSelected, which dispatches BUTTON_DOWN whenever the
			// value is true.
			_UpdateSelected();
		}
	}
	
	public ShopItem shopItem {
		get {
			return _menuItem as ShopItem;
		}
	}
	#endregion Getter & Setter
	
	protected override void _Init() {
		_button = ZentaVel.FindChildByName(gameObject, "Button");
		_content = ZentaVel.FindChildByName(gameObject, "Content");
		
		_iconContainer = ZentaVel.FindChildByName(_content, "IconContainer");
		
		_selectGraphic = ZentaVel.FindChildByName(gameObject, "Selected");
		_UpdateButtons();
		
		// GetComponent only searches the root, so the UIDelegateButton must sit on this object
		// itself.
		_buttonDelegate = gameObject.GetComponent<UIDelegateButton>();
		_buttonDelegate.Press += _HandlePress;
		_buttonDelegate.Release += _HandleRelease;
	}
	
	protected override void _Cleanup() {
		// Guarded because OnDestroy calls _Cleanup even when _Init never ran.
		if(_buttonDelegate != null) {
			_buttonDelegate.Press -= _HandlePress;
			_buttonDelegate.Release -= _HandleRelease;
		}
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(shopItem.varName, _HandleVarChange);
		}
	}

	public override void SetData (DataItem menuItem) {
		base.SetData(menuItem);
		
		_AddIcon();
		// The check keeps repeated SetData calls from subscribing the same handler twice.
		if(!Singleton<EventManager>.Instance.HasEventListener(shopItem.varName, _HandleVarChange)) {
			Singleton<EventManager>.Instance.AddEventListener(shopItem.varName, _HandleVarChange);
		}
		_HandleVarChange(null);
	}
	
	public override GameObject[] GetColliderContainers() {
		UIDelegateButton[] btns = gameObject.GetComponentsInChildren<UIDelegateButton>();
		// One entry per UIDelegateButton found, or the root alone when there are none.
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
	
	#region Clicking
	/// <summary>
	/// The event is not passed on; Clicked listeners receive only the renderer.
	/// </summary>
	protected void _DispatchClickEvent(BaseEvent evt) {
		_OnClicked();
	}

	
	#endregion Clicking
	
	protected virtual void _UpdateSelected() {
		if(_selected) {
			// Only selecting dispatches BUTTON_DOWN; deselecting just updates the layout and
			// flags.
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.BUTTON_DOWN, null));
		}
		_UpdateButtons();
		_UpdateFlags();
	}
	protected virtual void _UpdateFlags() {
		
	}
	
	protected virtual void _AddIcon() {
		string resource;
		resource = Singleton<ResourceManager>.Instance.GetResourceByName(shopItem.varName + "_ICON");
		
		// A locked item shows LOCKED_ICON even when it has an icon of its own.
		if(shopItem.locked)	{
			resource = Singleton<ResourceManager>.Instance.GetResourceByName("LOCKED_ICON");
		}

		if(resource != null) {
			// Add icon
			GameObject iconCopy = NGUITools.AddChild(
				_iconContainer, (GameObject) Resources.Load(resource, typeof(GameObject)));
			// Depths 3 and 4 keep the icon sprite drawn above its background.
			GameObject bg = ZentaVel.FindChildByName(iconCopy, "Background");
			if(bg != null) {
				var bgSprite = bg.GetComponent<UISprite>();
				
				if(bgSprite != null) {
					bgSprite.depth = 3;
				}
			}
			GameObject mIcon = ZentaVel.FindChildByName(iconCopy, "Sprite");
			if(mIcon != null) {
				var iconSprite = mIcon.GetComponent<UISprite>();
				
				if(iconSprite != null) {
					iconSprite.depth = 4;
				}
			}
			_RemoveUIPanels(iconCopy);
			ZentaVel.SetLayerRecursively(iconCopy, gameObject.layer);

		}
		// Runs even when no icon resource was found.
		_UpdateFlags();
	}
	
	protected void _OnClicked() {
		if (Clicked != null) {
			Clicked(this);
		}
	}
	
	protected void _OnUpdated() {
		if (Updated != null) {
			Updated(this);
		}
	}
	
	#region Buttons
	private void _UpdateButtons() {
		// Selected: Content moves to (-5, 5, 0) and Button hides; unselected: Content returns to
		// the origin and Button shows.
		_content.transform.localPosition =  _selected ? _contentOffset : Vector3.zero;
		_button.SetActive(!_selected);
	}
	
	private void _HandlePress(UIDelegateButton uiDelegateButton, object data) {
		_pressPos = UICamera.currentTouch.pos;
	}
	
	private void _HandleRelease(UIDelegateButton uiDelegateButton, object data) {
		// For example, a press at (100, 200) and a release at (120, 220) give a delta of about
		// 28.3, which is a click; a release at (130, 230) gives about 42.4 and is ignored.
		float delta = (_pressPos-UICamera.currentTouch.pos).magnitude;
		if (!selected && delta < RELEASE_TRESHOLD) {
			_DispatchSelect();
		}
	}
	
	protected void _DispatchSelect() {
		_DispatchClickEvent(new GuiEvent(GuiEvent.CLICK, this));
	}
	private Vector2 _pressPos;
	#endregion Buttons

	protected virtual void _HandleVarChange(BaseEvent evt) {
	}
}
