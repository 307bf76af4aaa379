/// <summary>
/// Registers an "Outfits" menu group that holds a single blue divider and no items.
/// </summary>
public class InitOutfitsMenuCommand : AbstractCommand
{
	public InitOutfitsMenuCommand() : base(null, null)
	{
	}
	
	public override void Execute()
	{
		MenuGroup group = new MenuGroup("Outfits", -1);
		group.AddMenuItem(new MenuDivider("Outfits", "BlueDivider"));
		Singleton<MenuManager>.Instance.AddMenuGroup(group);
	}
}
