/// <summary>
/// Registers six houses with the house manager, each with a name and a second argument ranging from
/// 0 to 200000, while the remaining arguments are identical. They are registered in the order
/// written, so RUINS, at 1000, comes last.
/// </summary>
public class InitHousesCommand : AbstractCommand
{
	public InitHousesCommand() : base(null, null)
	{
	}

	public override void Execute()
	{
		Singleton<HouseManager>.Instance.RegisterHouse(new House("BUNGALOW", 0, 0, string.Empty, null, null, false));
		Singleton<HouseManager>.Instance.RegisterHouse(new House("MINISTRY", 15000, 0, string.Empty, null, null, false));
		Singleton<HouseManager>.Instance.RegisterHouse(new House("CASTLE", 50000, 0, string.Empty, null, null, false));
		Singleton<HouseManager>.Instance.RegisterHouse(new House("POT_OF_GOLD", 100000, 0, string.Empty, null, null, false));
		Singleton<HouseManager>.Instance.RegisterHouse(new House("CLOUD_CASTLE", 200000, 0, string.Empty, null, null, false));
		Singleton<HouseManager>.Instance.RegisterHouse(new House("RUINS", 1000, 0, string.Empty, null, null, false));
	}
}
