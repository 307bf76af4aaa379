/*
 * Builds the "Houses" menu group from an orange divider followed by HouseManager's houses in list
 * order, then registers it with MenuManager.
 */
using System.Collections;

public class InitHousesMenuCommand : AbstractCommand
{
	public InitHousesMenuCommand() : base(null, null)
	{
	}
	
	public override void Execute()
	{
		MenuGroup group = new MenuGroup("Houses", -1);
		group.AddMenuItem(new MenuDivider("HOUSES", "OrangeDivider"));
		
		ArrayList houses = (Singleton<HouseManager>.Instance).houses;
		
		// The ArrayList is untyped, so foreach casts each element to House and throws
		// InvalidCastException on any other element type.
		foreach (House house in houses)
			group.AddMenuItem(house);
		
		Singleton<MenuManager>.Instance.AddMenuGroup(group);
	}
}
