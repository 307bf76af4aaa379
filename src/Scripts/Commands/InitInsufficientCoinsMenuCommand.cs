/*
 * Builds the "InsufficientCoins" menu group and registers it. With useIAP on, the group has an
 * ad-information divider, a red divider and up to three coin packs, looked up by product id in the
 * order normal, large, huge; with it off, only the red divider.
 */
using System.Collections;

public class InitInsufficientCoinsMenuCommand : AbstractCommand
{
	public InitInsufficientCoinsMenuCommand() : base(null, null)
	{
	}
	
	public override void Execute()
	{
		MenuGroup group = new MenuGroup("InsufficientCoins", -1);
		
		if ((Singleton<SettingsManager>.Instance).useIAP)
			group.AddMenuItem(new MenuDivider("AdInformation", "AdInformation"));
		
		group.AddMenuItem(new MenuDivider("InsufficientCoins", "RedDivider"));
		
		if ((Singleton<SettingsManager>.Instance).useIAP)
		{
			
			ArrayList iaps = new ArrayList();
			
			iaps.Add(Singleton<InAppPurchaseManager>.Instance.GetInAppPurchaseByProductId("WA_IAP_COIN_PACK_NORMAL"));
			iaps.Add(Singleton<InAppPurchaseManager>.Instance.GetInAppPurchaseByProductId("WA_IAP_COIN_PACK_LARGE"));
			iaps.Add(Singleton<InAppPurchaseManager>.Instance.GetInAppPurchaseByProductId("WA_IAP_COIN_PACK_HUGE"));
			
			foreach (InAppPurchase iap in iaps)
			{
				// A product id the manager doesn't resolve comes back null and is skipped here, so
				// a missing pack just shortens the list.
				if (iap != null)
					group.AddMenuItem(iap);
			}
			
			
		}
		
		Singleton<MenuManager>.Instance.AddMenuGroup(group);
	}
}
