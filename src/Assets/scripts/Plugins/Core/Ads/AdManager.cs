/*
 * Sends interstitial and banner ad requests to a list of provider implementations and rotates
 * through them. AddImplementation and AddBannerImplementation parent each provider under this
 * object and, once the manager is initialized, initialize it at once; Initialize initializes any
 * provider added earlier. ShowAd and ShowBannerAd first check total time played and an interval
 * counter. They then try providers in turn from a stored index until one succeeds, dispatching a
 * shown or failed event for each try. RegisterShowAdEvent ties named events to ShowAd, and
 * OnDestroy removes those listeners.
 */
using UnityEngine;
using System.Collections.Generic;


public class AdManager : Singleton<AdManager>, IAdManager, IBannerAdManager
{
	/// <summary>
	/// A gated call goes ahead when the pre-incremented counter modulo this value is zero; with 3,
	/// the 1st, 4th and 7th calls pass. Initialize raises any value at or below zero to 1.
	/// </summary>
	public float adInterval = 1;
	/// <summary>
	/// Total time played must be strictly greater than this before any interstitial or banner
	/// request is attempted.
	/// </summary>
	public float minTimePlayed = 0;

	List<string> _adEvents = null;
	List<IAdManager> _implementations = null;
	List<IBannerAdManager> _bannerImplementations = null;
	/// <summary>
	/// Both counters start at -1, so the first pre-increment yields 0 and the very first gated call
	/// passes the interval check.
	/// </summary>
	int _showAdCounter = -1;
	int _showBannerAdCounter = -1;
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

		if(_implementations != null && _implementations.Count > 0)
		{
			foreach(IAdManager adManagerImplementation in _implementations)
				adManagerImplementation.Initialize();
		}

		if(_bannerImplementations != null && _bannerImplementations.Count > 0)
		{
			foreach(IBannerAdManager bannerAdManager in _bannerImplementations)
				bannerAdManager.Initialize();
		}

		DontDestroyOnLoad(this);

		// Each rotation index is registered with VarManager and SaveDataManager under the name
		// that ShowAd and ShowBannerAd read and write, so Initialize has to run before either of
		// them.
		VarData<int> adImplementationIndexVar = new VarData<int>("AD_IMPLEMENTATION_INDEX", 0);
		VarManager.Instance.RegisterVar<int>(adImplementationIndexVar);
		SaveDataManager.Instance.RegisterVar(adImplementationIndexVar.varName);

		VarData<int> bannerAdImplementationIndexVar = new VarData<int>("BANNER_AD_IMPLEMENTATION_INDEX", 0);
		VarManager.Instance.RegisterVar<int>(bannerAdImplementationIndexVar);
		SaveDataManager.Instance.RegisterVar(bannerAdImplementationIndexVar.varName);

		id = "AdManager";

		// The event list exists only from here on, so RegisterShowAdEvent and OnDestroy's cleanup
		// depend on Initialize having run.
		_adEvents = new List<string>();

		// With a zero interval the float modulo would give NaN, the equality test would never
		// hold, and no gated ad would ever be shown.
		if(adInterval <= 0)
			adInterval = 1;

		_initialized = true;
	}

	void OnDestroy()
	{
		if(!_initialized)
			return;

		// Clean up Events:
		if(EventManager.exists)
		{
			foreach(string adEvent in _adEvents)
				EventManager.Instance.RemoveEventListener(adEvent, _HandleEvent);
		}
	}

	/// <summary>
	/// Providers are tried in the order they are added. A provider added twice takes two slots in
	/// the rotation.
	/// </summary>
	public void AddBannerImplementation(IBannerAdManager adManagerImplementation)
	{
		if(_bannerImplementations == null)
			_bannerImplementations = new List<IBannerAdManager>();

		_bannerImplementations.Add(adManagerImplementation);

		adManagerImplementation.transform.parent = transform;

		if(_initialized)
			adManagerImplementation.Initialize();
	}

	public void AddImplementation(IAdManager adManagerImplementation)
	{
		if(_implementations == null)
			_implementations = new List<IAdManager>();

		_implementations.Add(adManagerImplementation);

		adManagerImplementation.transform.parent = transform;

		if(_initialized)
			adManagerImplementation.Initialize();
	}

	/// <summary>
	/// Names already in the list are skipped, so one event name never gets two listeners.
	/// </summary>
	public void RegisterShowAdEvent(string eventName)
	{
		if(!_adEvents.Contains(eventName))
		{
			EventManager.Instance.AddEventListener(eventName, _HandleEvent);
			_adEvents.Add(eventName);
		}
	}

	public bool ShowAd()
	{
		return ShowAd(false);
	}

	public bool ShowAd(bool ignoreAdInterval)
	{
		if(VarManager.Instance.GetVar<float>("TimePlayed_Total") > minTimePlayed)
		{
			// When ignoreAdInterval is true the short-circuit skips the increment, so forced ads
			// do not shift the interval schedule. A call that passes the counter but finds no
			// providers still uses up its turn.
			if(ignoreAdInterval || ++_showAdCounter % adInterval == 0)
			{
				if(_implementations != null && _implementations.Count > 0)
				{
					// If the stored index is out of range, for example after fewer providers are
					// added than before, the rotation restarts at 0.
					int implementationIndex = VarManager.Instance.GetVar<int>("AD_IMPLEMENTATION_INDEX");

					if(implementationIndex >= _implementations.Count)
						implementationIndex = 0;

					int startImplementationIndex = implementationIndex;
					bool firstIteration = true;
					bool adShown = false;
					// Visits each provider at most once, starting at the stored index and
					// wrapping. With 3 providers and a stored index of 1, provider 1 fails, then
					// provider 2 succeeds, and the index wraps to 0.
					while(!adShown && (firstIteration || implementationIndex != startImplementationIndex))
					{
						firstIteration = false;

						adShown = _implementations[implementationIndex].ShowAd();

						//Dispatch an event if the ad was shown or failed
						if(adShown)
							EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.AD_SHOWN, _implementations[implementationIndex].id));
						else
							EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.AD_FAILED, _implementations[implementationIndex].id));

						implementationIndex++;

						if(implementationIndex >= _implementations.Count)
							implementationIndex = 0;
					}

					// Stores the slot after the provider that succeeded, so the next call starts
					// there. If every provider failed, the loop has wrapped back to the start, and
					// the stored value is unchanged.
					VarManager.Instance.SetVar<int>("AD_IMPLEMENTATION_INDEX", implementationIndex);

					return adShown;
				}
			}
		}

		return false;
	}

	public bool ShowBannerAd()
	{
		return ShowBannerAd(false);
	}

	/// <summary>
	/// Works like ShowAd but uses its own counter and stored index. It shares adInterval and
	/// minTimePlayed with interstitials.
	/// </summary>
	public bool ShowBannerAd(bool ignoreAdInterval)
	{
		if(VarManager.Instance.GetVar<float>("TimePlayed_Total") > minTimePlayed)
		{
			if(ignoreAdInterval || ++_showBannerAdCounter % adInterval == 0)
			{
				if(_bannerImplementations != null && _bannerImplementations.Count > 0)
				{
					int implementationIndex = VarManager.Instance.GetVar<int>("BANNER_AD_IMPLEMENTATION_INDEX");

					if(implementationIndex >= _bannerImplementations.Count)
						implementationIndex = 0;

					int startImplementationIndex = implementationIndex;
					bool firstIteration = true;
					bool bannerAdShown = false;
					while(!bannerAdShown && (firstIteration || implementationIndex != startImplementationIndex))
					{
						firstIteration = false;

						bannerAdShown = _bannerImplementations[implementationIndex].ShowBannerAd();

						//Dispatch an event if the ad was shown or failed
						if(bannerAdShown)
							EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.BANNER_AD_SHOWN, _bannerImplementations[implementationIndex].id));
						else
							EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.BANNER_AD_FAILED, _bannerImplementations[implementationIndex].id));

						implementationIndex++;

						if(implementationIndex >= _bannerImplementations.Count)
							implementationIndex = 0;
					}

					VarManager.Instance.SetVar<int>("BANNER_AD_IMPLEMENTATION_INDEX", implementationIndex);

					return bannerAdShown;
				}
			}
		}

		return false;
	}

	public void HideBannerAd()
	{
		// Hides the banner on every banner provider with no time or interval checks, not only on
		// the one that last showed.
		if(_bannerImplementations != null && _bannerImplementations.Count > 0)
		{
			foreach(IBannerAdManager bannerAdManager in _bannerImplementations)
				bannerAdManager.HideBannerAd();
		}
	}
	
	/// <summary>
	/// Ads triggered by registered events go through the time-played and interval gates, since
	/// ignoreAdInterval is false here.
	/// </summary>
	void _HandleEvent(BaseEvent evt)
	{
		if(ShowAd())
			Debug.Log("Ad shown");
		else
			Debug.Log("Ad not shown");
	}

	/// <summary>
	/// Explicit interface members return this component's own GameObject and Transform, so the
	/// manager satisfies both interfaces it implements.
	/// </summary>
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
