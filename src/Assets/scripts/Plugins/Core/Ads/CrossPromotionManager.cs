/*
 * Sends cross-promotion requests to a list of provider implementations, rotating through them from
 * an index saved in VarManager. Providers added before Initialize are initialized there, and ones
 * added later are initialized at once. Unlike AdManager there is no time-played or interval gate
 * and no event is dispatched per try. Named events registered through
 * RegisterShowCrossPromotionEvent call ShowCrossPromotion, and OnDestroy removes those listeners.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CrossPromotionManager : Singleton<CrossPromotionManager>, ICrossPromotionManager
{
	List<string> _events = null;
	List<ICrossPromotionManager> _implementations = null;
	bool _initialized = false;

	public void Initialize()
	{
		if(_initialized)
			return;

		if(_implementations != null && _implementations.Count > 0)
		{
			foreach(ICrossPromotionManager implementation in _implementations)
				implementation.Initialize();
		}

		DontDestroyOnLoad(this);

		// The rotation index is registered with VarManager and SaveDataManager, so
		// ShowCrossPromotion needs Initialize to have run.
		VarData<int> crossPromotionIndexVar = new VarData<int>("CROSS_PROMOTION_IMPLEMENTATION_INDEX", 0);
		VarManager.Instance.RegisterVar<int>(crossPromotionIndexVar);
		SaveDataManager.Instance.RegisterVar(crossPromotionIndexVar.varName);

		// Created only here, so RegisterShowCrossPromotionEvent must follow Initialize.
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
	}

	public void AddImplementation(ICrossPromotionManager implementation)
	{
		if(_implementations == null)
			_implementations = new List<ICrossPromotionManager>();

		_implementations.Add(implementation);

		implementation.transform.parent = transform;

		if(_initialized)
			implementation.Initialize();
	}

	public void RegisterShowCrossPromotionEvent(string eventName)
	{
		// Skips names already registered, so an event never gets two listeners.
		if(!_events.Contains(eventName))
		{
			EventManager.Instance.AddEventListener(eventName, _HandleEvent);
			_events.Add(eventName);
		}
	}

	public bool ShowCrossPromotion()
	{
		if(_implementations != null && _implementations.Count > 0)
		{
			// An out-of-range stored index restarts the rotation at 0.
			int implementationIndex = VarManager.Instance.GetVar<int>("CROSS_PROMOTION_IMPLEMENTATION_INDEX");

			if(implementationIndex >= _implementations.Count)
				implementationIndex = 0;

			int startImplementationIndex = implementationIndex;
			bool firstIteration = true;
			bool success = false;
			// Tries each provider at most once, wrapping. With 2 providers and a stored index of
			// 1, provider 1 is tried first, then provider 0.
			while(!success && (firstIteration || implementationIndex != startImplementationIndex))
			{
				firstIteration = false;

				success = _implementations[implementationIndex].ShowCrossPromotion();

				implementationIndex++;

				if(implementationIndex >= _implementations.Count)
					implementationIndex = 0;
			}

			// Stores the slot after the successful provider, or the unchanged start if all of them
			// failed.
			VarManager.Instance.SetVar<int>("CROSS_PROMOTION_IMPLEMENTATION_INDEX", implementationIndex);

			return success;
		}

		return false;
	}

	void _HandleEvent(BaseEvent evt)
	{
		if(ShowCrossPromotion())
			Debug.Log("Cross promotion shown");
		else
			Debug.Log("Cross promotion not shown");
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
