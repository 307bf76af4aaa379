/*
 * Builds the "Magic" shop group in two sections, stats with mana and health and upgrades with four
 * more, all as UpgradableShopItems, then registers it with MenuManager.
 */
using System.Collections.Generic;

public class InitShopCommand : AbstractCommand
{
	public InitShopCommand() : base(null, null)
	{
	}
	
	public override void Execute()
	{
		MenuGroup shop = new MenuGroup("Magic", -1);
		
		// Stats
		shop.AddMenuItem(new MenuDivider("STATS", "RedDivider"));
		// Every item id here matches an int var registered in InitVarsCommand. Mana carries six
		// values in its array and one target requiring TUTORIAL_MANA to equal true. Each of the
		// other items carries three values and null targets.
		shop.AddMenuItem(new UpgradableShopItem("UpgradableMana", new int[] { 1000, 2500, 5000, 10000, 15000, 20000 }, new List<ObjectiveTarget>() { new ObjectiveBoolVarTarget("TUTORIAL_MANA", true, ComparisonType.EQUAL, null) }, "UpgradableMana"));
		shop.AddMenuItem(new UpgradableShopItem("UpgradableHealth", new int[] { 1000, 5000, 10000 }, null, "UpgradableShopItem"));	
		
		// Upgrades
		shop.AddMenuItem(new MenuDivider("UPGRADES", "BlueDivider"));
		shop.AddMenuItem(new UpgradableShopItem("UpgradableStabilize", new int[] { 1750, 4500, 10000 }, null, "UpgradableShopItem"));
		shop.AddMenuItem(new UpgradableShopItem("UpgradableGoldenBricks", new int[] { 2000, 5500, 12500 }, null, "UpgradableShopItem"));
		shop.AddMenuItem(new UpgradableShopItem("UpgradableMiniBase", new int[] { 2200, 6500, 15000 }, null, "UpgradableShopItem"));
		shop.AddMenuItem(new UpgradableShopItem("UpgradableLongBricks", new int[] { 2500, 7500, 16500 }, null, "UpgradableShopItem"));
		
		Singleton<MenuManager>.Instance.AddMenuGroup(shop);
	}
}
