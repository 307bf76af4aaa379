/*
 * Configures advertising when Execute runs. It creates a Chartboost manager and an AdMob manager
 * through ZentaVel.CreateMonoBehaviourObject and sets their ids. It adds both to AdManager as
 * implementations, adds AdMob also as the banner implementation, sets the play-time and interval
 * fields, and only then calls Initialize.
 */
using UnityEngine;

public class InitMonetizationCommand : AbstractCommand
{
    public InitMonetizationCommand() : base(null, null)
    {
        
    }

    public override void Execute()
    {
        ChartBoostAdManager chartBoostAdManager = ZentaVel.CreateMonoBehaviourObject<ChartBoostAdManager>();
        chartBoostAdManager.appId = "YOUR_CHARTBOOST_APP_ID";
        chartBoostAdManager.appSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";
        Singleton<AdManager>.Instance.AddImplementation(chartBoostAdManager);

        AdMobAdManager adMobAdManager = ZentaVel.CreateMonoBehaviourObject<AdMobAdManager>();
        adMobAdManager.interstitialAdUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
        adMobAdManager.bannerAdUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
        Singleton<AdManager>.Instance.AddImplementation(adMobAdManager);
        // Only the AdMob manager is added as the banner implementation; Chartboost is added for
        // the general implementation list alone.
        Singleton<AdManager>.Instance.AddBannerImplementation(adMobAdManager);

        int minutes = 0;
        int hours = 0;
        // Converts to seconds: minutes 5 and hours 1 would give (5 + 60) * 60 = 3900; with both at
        // 0 the result is 0.
        Singleton<AdManager>.Instance.minTimePlayed = (minutes + (hours*60))*60;
        Singleton<AdManager>.Instance.adInterval = 1;
        // Called last, after both implementations are added and minTimePlayed and adInterval are
        // set.
        Singleton<AdManager>.Instance.Initialize();
    }
}
