/*
 * A named, ordered list of menu items with an optional background height, which is -1 when not
 * given.
 */
using System.Collections;

public class MenuGroup
{
	private string _menuName;
	
	private ArrayList _menuItems = new ArrayList();
	
	private int _backgroundHeight;
	
	public MenuGroup(string menuNameIn, int backgroundHeightIn = -1)
	{
		_menuName = menuNameIn;
		_backgroundHeight = backgroundHeightIn;
	}
	
	public void AddMenuItem(DataItem menuItem)
	{
		_menuItems.Add(menuItem);
	
		// Only MenuDataItem entries get a back-reference to this group; other DataItems are stored
		// without one.
		if (menuItem is MenuDataItem)
		{
			((MenuDataItem)menuItem).menuGroup = this;
		}
	}
	
	public string menuName
	{
		get { return _menuName; }
	}
	
	public ArrayList menuItems
	{
		get { return _menuItems; }
	}
	
	public int backgroundHeight
	{
		get{return _backgroundHeight;}
	}
}
