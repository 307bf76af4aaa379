/*
 * Renders a menu divider whose label is the localised text for its languageID. The label is found
 * at init and refilled by SetData and on every "SELECTED_LANGUAGE" event, so it follows language
 * changes until _Cleanup removes the listener. GetColliderContainers returns the objects of all
 * child colliders, which SubMenu uses to attach drag-scroll components.
 */
using UnityEngine;

public class DividerRenderer : MenuItemRenderer {

	protected UILabel _label;
	
	// ================================================================================================================
	// INIT -------------------------------------------------------------------------------------------------------------
	protected override void _Init() {
		base._Init();
		
		_label = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "Label");
		
		Singleton<EventManager>.Instance.AddEventListener("SELECTED_LANGUAGE", _UpdateLabel);
	}
	
	// ================================================================================================================
	// VISIBILITY -------------------------------------------------------------------------------------------------
	public override void SetData(DataItem item) {
		// SetData expects a MenuDivider; any other type leaves _menuItem null.
		_menuItem = item as MenuDivider;
		_UpdateLabel();
	}
	
	protected override void _Cleanup() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener("SELECTED_LANGUAGE", _UpdateLabel);
		}
	}
	
	// ================================================================================================================
	// UPDATE -----------------------------------------------------------------------------------------------------
	private void _UpdateLabel(BaseEvent e = null) {
		_label.text = Singleton<LanguageManager>.Instance.GetById(divider.languageID);
	}
	
	// ================================================================================================================
	// ACCESSORS --------------------------------------------------------------------------------------------------
	protected MenuDivider divider {
		get { return _menuItem as MenuDivider; }
	}
	
	public override GameObject[] GetColliderContainers() {
		// By default this includes only active colliders, including any on this object. An object
		// with two colliders appears twice in the result.
		Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
		GameObject[] gameObjects = new GameObject[colliders.Length];
		
		for(int i = 0; i < colliders.Length; i++) {
			gameObjects[i] = colliders[i].gameObject;
		}
		
		return gameObjects;
	}
}
