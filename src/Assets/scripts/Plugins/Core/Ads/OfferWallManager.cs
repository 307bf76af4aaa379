/*
 * Sends offer-wall requests to a list of provider implementations and adds the currency each
 * provider reports to the "Coins" var. AddImplementation subscribes to the provider's
 * currencyEarned event, parents the provider and initializes it if the manager is already
 * initialized. ShowOfferWall tries providers in turn from an index saved in VarManager until one
 * succeeds. Named events registered after Initialize call ShowOfferWall, and OnDestroy removes
 * both the event listeners and the currency subscriptions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OfferWallManager : Singleton<OfferWallManager>, IOfferWallManager
{
	public event Action<int> currencyEarned;
	
	List<string> _events = null;
	List<IOfferWallManager> _implementations = null;
	bool _initialized = false;
	
	public void Initialize()
	{
		if(_initialized)
			return;
		
		if(_implementations != null && _implementations.Count > 0)
		{
			foreach(IOfferWallManager implementation in _implementations)
				implementation.Initialize();
		}
		
		DontDestroyOnLoad(this);
		
		// The rotation index is registered with VarManager and SaveDataManager, so ShowOfferWall
		// needs Initialize to have run.
		VarData<int> offerWallIndexVar = new VarData<int>("OFFER_WALL_IMPLEMENTATION_INDEX", 0);
		VarManager.Instance.RegisterVar<int>(offerWallIndexVar);
		SaveDataManager.Instance.RegisterVar(offerWallIndexVar.varName);
		
		// Created only here, so RegisterShowOfferWallEvent must follow Initialize.
		_events = new List<string>();
		
		_initialized = true;
	}
	
	void OnDestroy()
	{
		if(!_initialized)
			return;
		
		// Clean up Events:
		if(EventManager.exists)
		{
			foreach(string showEvent in _events)
				EventManager.Instance.RemoveEventListener(showEvent, _HandleEvent);
		}
		
		//Unregister from the currencyEarned event for each implementation
		if(_implementations != null && _implementations.Count > 0)
		{
			foreach(IOfferWallManager implementation in _implementations)
				implementation.currencyEarned -= _HandleCurrencyEarned;
		}
	}
	
	public void AddImplementation(IOfferWallManager implementation)
	{
		if(_implementations == null)
			_implementations = new List<IOfferWallManager>();
		
		// The currency subscription is made even before Initialize. Adding the same provider twice
		// subscribes twice, so each of its earnings would be credited twice.
		_implementations.Add(implementation);
		
		//Register for the implementation currencyEarned event
		implementation.currencyEarned += _HandleCurrencyEarned;
		
		implementation.transform.parent = transform;
		
		if(_initialized)
			implementation.Initialize();
	}
	
	public void RegisterShowOfferWallEvent(string eventName)
	{
		// Skips names already registered, so an event never gets two listeners.
		if(!_events.Contains(eventName))
		{
			EventManager.Instance.AddEventListener(eventName, _HandleEvent);
			_events.Add(eventName);
		}
	}
	
	public bool ShowOfferWall()
	{
		if(_implementations != null && _implementations.Count > 0)
		{
			int implementationIndex = VarManager.Instance.GetVar<int>("OFFER_WALL_IMPLEMENTATION_INDEX");
			
			// An out-of-range stored index restarts the rotation at 0.
			if(implementationIndex >= _implementations.Count)
				implementationIndex = 0;
			
			int startImplementationIndex = implementationIndex;
			bool firstIteration = true;
			bool success = false;
			// Tries each provider at most once, wrapping, and stops at the first success.
			while(!success && (firstIteration || implementationIndex != startImplementationIndex))
			{
				firstIteration = false;
				
				success = _implementations[implementationIndex].ShowOfferWall();
				
				implementationIndex++;
				
				if(implementationIndex >= _implementations.Count)
					implementationIndex = 0;
			}
			
			// Stores the slot after the successful provider, or the unchanged start if all of them
			// failed.
			VarManager.Instance.SetVar<int>("OFFER_WALL_IMPLEMENTATION_INDEX", implementationIndex);
			
			return success;
		}
		
		return false;
	}
	
	void _HandleEvent(BaseEvent evt)
	{
		if(ShowOfferWall())
			Debug.Log("OfferWall shown");
		else
			Debug.Log("OfferWall not shown");
	}
	
	/// <summary>
	/// The amount is added to "Coins" as given, with no check of its sign.
	/// </summary>
	void _HandleCurrencyEarned(int amount)
	{
		VarManager.Instance.AddToVar<int>("Coins", amount);
	}
	
	GameObject IOfferWallManager.gameObject
	{
		get { return gameObject; }
	}
	
	Transform IOfferWallManager.transform
	{
		get { return transform; }
	}
}
