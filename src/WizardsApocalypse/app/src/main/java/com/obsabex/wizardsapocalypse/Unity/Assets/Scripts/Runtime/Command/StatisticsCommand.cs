/*
 * Builds the "Stats" menu group in a fixed order: language and quality settings, social and
 * leaderboard links, a statistics table framed by top and bottom data rows, and a reset entry. It
 * then adds the group to MenuManager. Table rows receive an alternating color flag so that
 * neighbouring rows differ.
 */
using UnityEngine;

public class InitStatisticsMenuCommand : AbstractCommand
{
	public InitStatisticsMenuCommand() : base()
	{

	}

	public override void Execute()
	{
		// Starts true and flips after every table row, giving true, false, true and so on. The
		// first power-up row therefore gets false, because seven fixed rows come before it.
		bool color = true;
		MenuGroup statisticsGroup = new MenuGroup("Stats");

		statisticsGroup.AddMenuItem(new MenuDivider("Language", "RedDivider"));
		statisticsGroup.AddMenuItem(new ShopItem("SelectLanguage", "SelectLanguage"));

		statisticsGroup.AddMenuItem(new MenuDivider("Quality", "BlueDivider"));
		statisticsGroup.AddMenuItem(new ShopItem("Quality", "Quality"));

		// The same links as the DranoTro group, plus a Gamecenter entry.
		statisticsGroup.AddMenuItem(new MenuDivider("DranoTro", "RedDivider"));
		statisticsGroup.AddMenuItem(new ShopItem("Facebook", "Facebook"));
		statisticsGroup.AddMenuItem(new ShopItem("Twitter", "Twitter"));
		statisticsGroup.AddMenuItem(new ShopItem("Gamecenter", "Gamecenter"));
		statisticsGroup.AddMenuItem(new ShopItem("RateUs", "RateUs"));

		statisticsGroup.AddMenuItem(new MenuDivider("STATISTICS", "GreenDivider"));
		statisticsGroup.AddMenuItem(new DataItem("StatisticsTop"));

		statisticsGroup.AddMenuItem(new StatisticsItem("Score_MaxOverall", "StatisticsItem", null, color));
		color = !color;
		statisticsGroup.AddMenuItem(new StatisticsItem("GamesPlayed_Total", "StatisticsItem", null, color));
		color = !color;
		statisticsGroup.AddMenuItem(new StatisticsItem("Score_Total", "StatisticsItem", null, color));
		color = !color;
		statisticsGroup.AddMenuItem(new StatisticsItem("TimePlayed_Total", "StatisticsItem", new TimeFormatter(), color));
		color = !color;

		// This row is given two variable names instead of one.
		statisticsGroup.AddMenuItem(new StatisticsAdditionItem("CoinsEarned_Total", "CoinsEarnedForLevelUp", "StatisticsItem", null, color));
		color = !color;
		statisticsGroup.AddMenuItem(new StatisticsItem("CoinsSpent", "StatisticsItem", null, color));
		color = !color;
		statisticsGroup.AddMenuItem(new StatisticsItem("MissionsCompleted_Total", "StatisticsItem", null, color));
		color = !color;

		foreach(PowerUp powerUp in PowerUpManager.Instance.powerUps)
		{
			// Instant power-ups get no row and do not flip the flag, so the striping stays
			// unbroken. A power-up with id "X" reads the variable "X_Count_Total".
			if(!powerUp.instant)
			{
				statisticsGroup.AddMenuItem(new StatisticsItem(powerUp.id + "_Count_Total", "StatisticsItem", null, color));
				color = !color;
			}
		}

		statisticsGroup.AddMenuItem(new DataItem("StatisticsBottom"));

		statisticsGroup.AddMenuItem(new MenuDivider("RESET", "RedDivider"));
		statisticsGroup.AddMenuItem(new ShopItem("RESET", "StatisticsReset"));

		MenuManager.Instance.AddMenuGroup(statisticsGroup);
	}
}
