/*
 * Builds the "CoinsMenu" menu group and hands it to MenuManager. When SettingsManager's useIAP
 * flag is on, the group gets an ad-information divider first, then four colour-coded sections:
 * coins, upgrades, exclusive items and packs. Each section holds the purchases
 * InAppPurchaseManager lists under that group name, and a restore-purchases item closes the group.
 * With the flag off, the group holds only the coins divider and the restore divider.
 */
using System.Collections.Generic;

public class InitCoinsMenuCommand : AbstractCommand
{
	
	public InitCoinsMenuCommand() : base(null, null)
	{
	}
	
	public override void Execute()
	{
		MenuGroup group = new MenuGroup("CoinsMenu", -1);
		
		if ((Singleton<SettingsManager>.Instance).useIAP)
			group.AddMenuItem(new MenuDivider("AdInformation", "AdInformation"));
		
		group.AddMenuItem(new MenuDivider("WA_IAP_GROUP_COINS", "OrangeDivider"));
		
		if ((Singleton<SettingsManager>.Instance).useIAP)
		{
			// Purchases are added in the order the manager returns them; an empty list leaves this
			// divider with nothing under it.
			List<InAppPurchase> coins = Singleton<InAppPurchaseManager>.Instance.GetInAppPurchasesByGroupName("WA_IAP_GROUP_COINS");
			
			foreach (InAppPurchase iap in coins)
				group.AddMenuItem(iap);
		}
		
		if ((Singleton<SettingsManager>.Instance).useIAP)
		{
			group.AddMenuItem(new MenuDivider("WA_IAP_GROUP_UPGRADES", "BlueDivider"));
			
			List<InAppPurchase> upgrades = Singleton<InAppPurchaseManager>.Instance.GetInAppPurchasesByGroupName("WA_IAP_GROUP_UPGRADES");
			
			foreach (InAppPurchase iap in upgrades)
				group.AddMenuItem(iap);
		}
		
		if ((Singleton<SettingsManager>.Instance).useIAP)
		{
			group.AddMenuItem(new MenuDivider("WA_IAP_GROUP_EXCLUSIVE_ITEMS", "YellowDivider"));
			
			List<InAppPurchase> exclusive = Singleton<InAppPurchaseManager>.Instance.GetInAppPurchasesByGroupName("WA_IAP_GROUP_EXCLUSIVE_ITEMS");
			
			foreach (InAppPurchase iap in exclusive)
				group.AddMenuItem(iap);
		}
		
		if ((Singleton<SettingsManager>.Instance).useIAP)
		{
			group.AddMenuItem(new MenuDivider("WA_IAP_GROUP_PACKS", "GreenDivider"));
			
			List<InAppPurchase> packs = Singleton<InAppPurchaseManager>.Instance.GetInAppPurchasesByGroupName("WA_IAP_GROUP_PACKS");
			
			foreach (InAppPurchase iap in packs)
				group.AddMenuItem(iap);
		}
		
		// This divider is added whatever useIAP holds; only the restore item below depends on the
		// flag.
		group.AddMenuItem(new MenuDivider("InAppPurchaseRestorePurchases", "RedDivider"));
		
		if ((Singleton<SettingsManager>.Instance).useIAP)
			group.AddMenuItem(new ShopItem("InAppPurchaseRestorePurchases", "InAppPurchaseRestorePurchases"));
		
		// Registration comes last, so MenuManager receives the group with all of its items already
		// in place.
		Singleton<MenuManager>.Instance.AddMenuGroup(group);
	}
}
