using UnityEngine;

/// <summary>
/// Switches the state to "MENU" while open and restores the earlier state when closed with back.
/// </summary>
public class StatisticsPopup : BasePopup {

	private string _prevState	= null;

	protected override void _Init () {
	
		// cache the previous state
		_prevState	= Singleton<StateManager>.Instance.state;

		// change the state
		Singleton<StateManager>.Instance.state	= "MENU";

		// Removed in _Cleanup as well as on the back path.
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.BACK, _HandleBack );
		
		// add the submenu
		GameObject submenu = NGUITools.AddChild( gameObject, Singleton<ResourceManager>.Instance.GetByName("SubMenuWithScrollbar") );

		// get the relative table
		GameObject menuPanel	= submenu.GetComponentInChildren<UIRelativeTable>().gameObject;

		// set the vertical position
		Vector3 submenuPosition	= submenu.transform.localPosition;
		submenuPosition.y		= 6;
		submenu.transform.localPosition	= submenuPosition;

		// attach a sub menu component
		SubMenu subMenuBehavior	= menuPanel.AddComponent<SubMenu>();

		// set its draggable panel to the scroll view in the sub menu object
		UIScrollView scrollView	= submenu.GetComponentInChildren<UIScrollView>();

		// check the scroll view for null
		if( scrollView != null ) {
			// draggablePanel stays unset if the prefab has no scroll view.
			subMenuBehavior.draggablePanel = scrollView;
		}

		// get a reference to the menu group
		MenuGroup statsMenu	= Singleton<MenuManager>.Instance.GetMenuByName( "Stats" );

		// create the sub menu items
		subMenuBehavior.CreateSubMenu( statsMenu );
	}

	protected override void _Cleanup() {

		// The base cleanup runs before the listeners are removed.
		base._Cleanup();
		_RemoveEventListeners();
	}

	private void _RemoveEventListeners() {

		if( Singleton<EventManager>.exists ) {
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.BACK, _HandleBack );
		}
	}

	private void _HandleBack( BaseEvent evt ) {
	
		// only respond to back button if our statistics popup is open
		if( Singleton<PopupManager>.Instance.openPopupCount <= 1 ) {
			_RemoveEventListeners();
			// The previous state is restored only on this path; closing by any other route leaves
			// "MENU".
			Singleton<StateManager>.Instance.state	= _prevState;
			Singleton<PopupManager>.Instance._CloseTopPopup();
		}
	}
}
