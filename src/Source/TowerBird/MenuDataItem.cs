/// <summary>
/// A data item that records the menu group holding it and reports itself as active by default;
/// subclasses may override isActive.
/// </summary>
public class MenuDataItem : DataItem
{
	private MenuGroup _menuGroup;
	
	public MenuDataItem(string idIn) : base(idIn)
	{
	
	}
	
	public MenuGroup menuGroup
	{
		get { return _menuGroup; }
		set { _menuGroup = value; }
	}
	
	public virtual bool isActive
	{
		get { return true; }
	}
}
