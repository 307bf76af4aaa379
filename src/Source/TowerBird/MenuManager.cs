/*
 * A singleton that survives scene loads and maps menu names to groups. The first AddMenuGroup call
 * registers a saved Main_FirstTime flag, defaulting to true, before storing the group. A later
 * group with the same name replaces the earlier one.
 */
using System.Collections;
using UnityEngine;

public class MenuManager : Singleton<MenuManager> {
	
	bool _initialized;
	
	private Hashtable _menuGroups = new Hashtable();
	
	void Start()
	{
		DontDestroyOnLoad(MenuManager.instance.gameObject);
	}
	
	void _Init()
	{
		if (_initialized)
		{
			return;
		}
		_RegisterFirstTimeVar("Main");
		_initialized = true;
	}
	
	public void AddMenuGroup(MenuGroup menuGroup) {
		
		if (!_initialized)
		{
			_Init();
		}
		
		_menuGroups[menuGroup.menuName] = menuGroup;
	}
	
	public System.Collections.Generic.List<MenuGroup> menuGroups
	{
		get {
			System.Collections.Generic.List<MenuGroup> list = new System.Collections.Generic.List<MenuGroup>();
			// The list is rebuilt from the Hashtable on every read, so its order is unspecified
			// and editing it doesn't change the stored groups.
			foreach (MenuGroup menuGroup in _menuGroups.Values)
			{
				list.Add(menuGroup);
			}
			return list;
		}
	}
	
	public MenuGroup GetMenuByName(string menuName) {
		
		// Returns null for an unknown name.
		return _menuGroups[menuName] as MenuGroup;
	}

	void _RegisterFirstTimeVar(string menuName)
	{
		// For example, "Main" gives Main_FirstTime, which is registered for saving and for a save
		// event.
		var varName = menuName + "_FirstTime";
		VarManager.Instance.RegisterVar<bool>(new VarData<bool>(varName, true));
		SaveDataManager.Instance.RegisterVar(varName);
		SaveDataManager.Instance.RegisterSaveEvent(varName);
	}
}
