/*
 * Builds the "Wands" group from StaffManager's staffGroups. A blue divider with the special staffs
 * comes first, then an orange divider with the regular ones, and the group is registered with
 * MenuManager.
 */
using System.Collections;

public class InitStaffsMenuCommand : AbstractCommand
{
	public InitStaffsMenuCommand() : base(null, null)
	{
	}
	
	public override void Execute()
	{
		MenuGroup group = new MenuGroup("Wands", -1);
		
		group.AddMenuItem(new MenuDivider("STAFF_GROUP_SPECIAL", "BlueDivider"));
		
		// The as cast yields null when the entry isn't an ArrayList, and the check below then
		// skips the section, leaving its divider with no staffs.
		ArrayList specialStaffs = Singleton<StaffManager>.Instance.staffGroups["STAFF_GROUP_SPECIAL"] as ArrayList;
		
		if (specialStaffs != null)
		{
			foreach (Staff staff in specialStaffs)
				group.AddMenuItem(staff);
		}

		group.AddMenuItem(new MenuDivider("STAFF_GROUP_REGULAR", "OrangeDivider"));
		
		specialStaffs = Singleton<StaffManager>.Instance.staffGroups["STAFF_GROUP_REGULAR"] as ArrayList;
		
		if (specialStaffs != null)
		{
			
			foreach (Staff staff in specialStaffs)
				group.AddMenuItem(staff);
		}
		
		Singleton<MenuManager>.Instance.AddMenuGroup(group);
	}
}
