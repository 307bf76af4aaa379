/*
 * Builds the "DranoTro" menu group, a red divider followed by Facebook, Twitter and RateUs
 * entries, and registers it with MenuManager when Execute runs.
 */
using UnityEngine;

public class InitDranoTroMenuCommand : AbstractCommand
{
	public InitDranoTroMenuCommand() : base()
	{

	}

	public override void Execute()
	{
		MenuGroup dranoTroGroup = new MenuGroup("DranoTro");

		dranoTroGroup.AddMenuItem(new MenuDivider("DranoTro", "RedDivider"));
		dranoTroGroup.AddMenuItem(new ShopItem("Facebook", "Facebook"));
		dranoTroGroup.AddMenuItem(new ShopItem("Twitter", "Twitter"));
		dranoTroGroup.AddMenuItem(new ShopItem("RateUs", "RateUs"));

		MenuManager.Instance.AddMenuGroup(dranoTroGroup);
	}

}
