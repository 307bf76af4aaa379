/*
 * Wraps the AdMob plugin as one interstitial and banner provider for the ad managers. Initialize
 * needs at least one ad unit id, subscribes to the plugin's failure events and pre-caches an
 * interstitial. ShowAd shows an interstitial only when one is ready and then caches the next one.
 * Banners are created in ShowBannerAd and destroyed in HideBannerAd.
 */
using UnityEngine;


public class AdMobAdManager : MonoBehaviour, IAdManager, IBannerAdManager
{
	public string interstitialAdUnitId;
	public string bannerAdUnitId;
	public AdMobBanner adSize = AdMobBanner.SmartBanner;
	public AdMobLocation adPosition = AdMobLocation.BottomCenter;

	bool _initialized = false;

	public string id
	{
		get;
		private set;
	}

	public void Initialize()
	{
		if(_initialized)
			return;

		// Returning here leaves the component uninitialized and id null, so a later Initialize can
		// try again and OnDestroy skips unsubscribing.
		if(string.IsNullOrEmpty(interstitialAdUnitId) && string.IsNullOrEmpty(bannerAdUnitId))
		{
			Debug.LogError("AdMob adUnitId can not be empty for both Interstitial & Banner, please supply one or both.");
			return;
		}

		// DontDestroyOnLoad keeps this provider across scene loads.
		DontDestroyOnLoad(this);

		id = "AdMob";

		//Register for failed event
		AdMob.failedToReceiveAdEvent += _HandleAdError;
		AdMob.interstitialFailedToReceiveAdEvent += _HandleAdError;

		//Pre-cache an interstitial if we have the id. Display Banners are created when it's called.
		if(!string.IsNullOrEmpty(interstitialAdUnitId))
			AdMob.requestInterstital(interstitialAdUnitId, interstitialAdUnitId);

		_initialized = true;
	}

	void OnDestroy()
	{
		if(!_initialized)
			return;

		// UnRegister from failed events
		AdMob.failedToReceiveAdEvent -= _HandleAdError;
		AdMob.interstitialFailedToReceiveAdEvent -= _HandleAdError;
	}

	public bool ShowAd()
	{
		Debug.Log("AdMobAdManager: ShowAd called");

		// When no interstitial is ready this returns false without requesting another one. New
		// requests are made only here after a display, or in Initialize.
		if(!string.IsNullOrEmpty(interstitialAdUnitId) && AdMob.isInterstitalReady())
		{
			AdMob.displayInterstital();

			//Pre-cache next interstitial
			AdMob.requestInterstital(interstitialAdUnitId, interstitialAdUnitId);

			return true;
		}

		return false;
	}

	public bool ShowBannerAd()
	{
		Debug.Log("AdMobAdManager: ShowBannerAd called");

		// Returns true as soon as createBanner is called; it does not wait for the banner to load.
		// Load errors only reach the error log handler.
		if(!string.IsNullOrEmpty(bannerAdUnitId))
		{
			AdMob.createBanner(bannerAdUnitId, bannerAdUnitId, adSize, adPosition);
			return true;
		}

		return false;
	}

	public void HideBannerAd()
	{
		Debug.Log("AdMobAdManager: HideBannerAd called");

		// Calls destroyBanner regardless of whether a banner unit id is set.
		AdMob.destroyBanner();
	}

	void _HandleAdError (string obj)
	{
		Debug.LogError("AdMobAdManager: Error in AdMob Ad call: "+obj);
	}

	GameObject IAdManager.gameObject
	{
		get { return gameObject; }
	}
	
	Transform IAdManager.transform
	{
		get { return transform; }
	}

	GameObject IBannerAdManager.gameObject
	{
		get { return gameObject; }
	}
	
	Transform IBannerAdManager.transform
	{
		get { return transform; }
	}
}
