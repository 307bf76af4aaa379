/// <summary>
/// Registers the "Missions" menu group: a red slim divider, then three ActiveMission slots whose
/// ids match the string vars ActiveMission1 to ActiveMission3 from InitVarsCommand, then a
/// BricksEarned data item.
/// </summary>
public class InitMissionMenuCommand : AbstractCommand 
{
	public InitMissionMenuCommand() : base(null, null)
	{
	}
	
	public override void Execute()
	{
		MenuGroup group = new MenuGroup("Missions", 770);
		group.AddMenuItem(new MenuDivider("MISSIONS", "RedSlimDivider"));
		group.AddMenuItem(new ActiveMission("ActiveMission1", "ActiveMission"));
		group.AddMenuItem(new ActiveMission("ActiveMission2", "ActiveMission"));
		group.AddMenuItem(new ActiveMission("ActiveMission3", "ActiveMission"));
		group.AddMenuItem(new DataItem("BricksEarned"));
		Singleton<MenuManager>.Instance.AddMenuGroup(group);
	}
}
