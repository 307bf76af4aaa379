/*
 * Wraps the Chartboost plugin as both an interstitial provider and a cross-promotion provider.
 * Initialize needs an app id and a signature. It creates a CBManager child, subscribes to cache
 * and failure events, and starts the SDK through _InitChartBoost. A flag set by the cache handler
 * and cleared by the failure handler decides whether ShowAd displays an ad or only asks for
 * another cache. Unity callbacks forward pause, disable and Escape key presses to the binding.
 */
using UnityEngine;

public class ChartBoostAdManager : MonoBehaviour, IAdManager, ICrossPromotionManager
{
	public string appId;
	public string appSignature;

	bool _initialized = false;
	/// <summary>
	/// Starts true, so the first ShowAd tries to display before any cache callback has arrived.
	/// </summary>
	bool _interstitialAvailable = true;

	public string id
	{
		get;
		private set;
	}

	public void Initialize()
	{
		if(_initialized)
			return;

		// Either early return leaves _initialized false, so OnApplicationPause never re-inits and
		// OnDestroy skips unsubscribing.
		if(string.IsNullOrEmpty(appId))
		{
			Debug.LogError("ChartBoost appId can not be empty");
			return;
		}
		
		if(string.IsNullOrEmpty(appSignature))
		{
			Debug.LogError("ChartBoost appSignature can not be empty");
			return;
		}

		DontDestroyOnLoad(this);

		id = "ChartBoost";

		//Create CBManager:
		Chartboost.CBManager chartBoostManager = ZentaVel.CreateMonoBehaviourObject<Chartboost.CBManager>();
		// The CBManager object is created at runtime and parented under this provider.
		chartBoostManager.transform.parent = transform;

		//Register for ad success and failure events
		Chartboost.CBManager.didCacheInterstitialEvent += _HandleAdSuccess;
		Chartboost.CBManager.didFailToLoadInterstitialEvent += _HandleAdError;
		
		//Cross promotion event
		Chartboost.CBManager.didFailToLoadMoreAppsEvent += _HandleCrossPromotionError;
		
		//Init ChartBoost:
		_InitChartBoost();

		_initialized = true;
	}

	void OnDestroy()
	{
		if(!_initialized)
			return;

		//Unregister from CBManager events:
		Chartboost.CBManager.didFailToLoadInterstitialEvent -= _HandleAdError;
		Chartboost.CBManager.didFailToLoadMoreAppsEvent -= _HandleCrossPromotionError;
	}

	void OnApplicationPause(bool paused)
	{
		// The pause state is forwarded even before initialization, but re-init on resume only
		// happens after a successful Initialize.
		Chartboost.CBBinding.pause(paused);
		if(!paused && _initialized)
			_InitChartBoost();
	}

	void OnDisable()
	{
		Chartboost.CBBinding.destroy();
	}
	
    void Update()
    {
		if(Input.GetKeyUp(KeyCode.Escape))
			Chartboost.CBBinding.onBackPressed();
    }

	public bool ShowAd()
	{
		Debug.Log("ChartBoostAdManager: ShowAd called");

		// The flag is not cleared after a display, so the next call displays again unless a
		// load-failure event has set it false in between. A new cache is requested at once after
		// every show.
		if(_interstitialAvailable)
		{
			Debug.Log("ChartBoostAdManager: Displaying Ad");
			Chartboost.CBBinding.showInterstitial(null);
			Chartboost.CBBinding.cacheInterstitial(null);
			return true;
		}
		else
		{
			//Try to cache again
			Chartboost.CBBinding.cacheInterstitial(null);
		}

		return false;
	}

	/// <summary>
	/// Always returns true, so CrossPromotionManager's rotation stops at this provider.
	/// </summary>
	public bool ShowCrossPromotion()
	{
		Debug.Log("ChartBoostAdManager: ShowCrossPromotion called");
		Debug.Log("ChartBoostAdManager: Displaying CrossPromotion");
		Chartboost.CBBinding.showMoreApps();
		return true;
	}

	void _InitChartBoost()
	{
		// Run both from Initialize and on resume. It starts the SDK and caches both an
		// interstitial and the more-apps page.
		if(!string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(appSignature))
		{
			Chartboost.CBBinding.init(appId, appSignature);
			Chartboost.CBBinding.cacheInterstitial(null);
			Chartboost.CBBinding.cacheMoreApps();
		}
	}

	void _HandleAdSuccess(string result)
	{
		_interstitialAvailable = true;
	}

	void _HandleAdError(string error, Chartboost.CBManager.CBImpressionError impressionError)
	{
		Debug.LogError("ChartBoostAdManager: Error ["+impressionError.ToString()+"] in ChartBoost Ad call: " + error);
		_interstitialAvailable = false;
	}

	void _HandleCrossPromotionError(Chartboost.CBManager.CBImpressionError impressionError)
	{
		Debug.LogError("ChartBoostAdManager: Error ["+impressionError.ToString()+"] in ChartBoost CrossPromotion call.");
	}
	
	GameObject IAdManager.gameObject
	{
		get { return gameObject; }
	}
	
	Transform IAdManager.transform
	{
		get { return transform; }
	}
	
	GameObject ICrossPromotionManager.gameObject
	{
		get { return gameObject; }
	}
	
	Transform ICrossPromotionManager.transform
	{
		get { return transform; }
	}
}
