/// <summary>
/// Runs six initialisation commands one after another: shop, missions, statistics, staffs, wardrobe
/// and InitDranoTroMenuCommand, each created fresh and executed once.
/// </summary>
public class InitMenuCommand : AbstractCommand
{
	public InitMenuCommand() : base(null, null)
	{
	}
	
	public override void Execute()
	{
		new InitShopCommand().Execute();
		new InitMissionMenuCommand().Execute();
		new InitStatisticsMenuCommand().Execute();
		new InitStaffsMenuCommand().Execute();
		new InitWardrobeMenuCommand().Execute();
		new InitDranoTroMenuCommand().Execute();
	}
}
