/*
 * Menu event type names for opening menus, sharing to the camera roll or named services, showing
 * Game Center, requesting a submenu and opening a webpage; type and optional data go to BaseEvent.
 */
using UnityEngine;

public class MenuEvent : BaseEvent
{
	static public string MENU_OPENED = "MENU_OPENED";
	static public string SHARE_REQUEST = "SHARE_REQUEST";
	static public string CAMERA_ROLL = "CAMERA_ROLL";
	static public string SHARE_TOWER = "SHARE_TOWER";
	static public string SHARE_FACEBOOK = "SHARE_FACEBOOK";
	static public string SHARE_TWITTER = "SHARE_TWITTER";
	static public string SHARE_GENERAL = "SHARE_GENERAL";
	static public string SHOW_GAMECENTER = "SHOW_GAMECENTER";
	static public string SUBMENU_OPEN_REQUEST = "SUBMENU_OPEN_REQUEST";
	static public string WEBPAGE_OPENED = "WEBPAGE_OPENED";
	
	public MenuEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
	}
}
