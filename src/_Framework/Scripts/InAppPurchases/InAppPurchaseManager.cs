/*
 * Fronts an IInAppPurchaseManager implementation that must be assigned to implementation before
 * Initialize is called. Initialize forwards to the implementation and marks the manager
 * initialized. After that, registration, data loading, purchasing and restoring are forwarded,
 * each logging an error if Initialize has not succeeded and a warning if no implementation is set.
 * Load results come back through the implementation's events and are rebroadcast through
 * EventManager as DATA_LOADED or DATA_LOAD_FAILED. Restores can also be triggered by any named
 * EventManager event registered through RegisterRestorePurchasesEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InAppPurchaseManager : Singleton<InAppPurchaseManager>, IInAppPurchaseManager {
	public static string DATA_LOADED = "DATA_LOADED";
	public static string DATA_LOAD_FAILED = "DATA_LOAD_FAILED";
	
	public event Action DataLoaded;
	public event Action DataLoadFailed;
	public IInAppPurchaseManager implementation;
	/// <summary>
	/// The three status flags read false until Initialize has succeeded and an implementation is
	/// present.
	/// </summary>
	public bool isAvailable {
		get {
			return this._initialized && this.implementation != null && this.implementation.isAvailable;
		}
	}
	public bool isEnabled {
		get {
			return this._initialized && this.implementation != null && this.implementation.isEnabled;
		}
	}
	public bool isLoadingData {
		get {
			return this._initialized && this.implementation != null && this.implementation.isLoadingData;
		}
	}
	public bool dataLoaded {
		get {
			return this._dataLoaded;
		}
	}
	
	public InAppPurchase[] inAppPurchases {
		get {
			if(this.implementation != null) {
				return this.implementation.inAppPurchases;
			}
			// With no implementation an empty array is returned, so callers can loop without a
			// null check.
			return new InAppPurchase[0];
		}
	}
	
	private List<string> _restoreEvents;
	private bool _initialized;
	private bool _dataLoaded;

	public void Initialize() {
		if(this._initialized) {
			return;
		}
		if(this.implementation != null) {
			this.implementation.Initialize();
		}
		else {
			Debug.LogError("Tried to initialize with no current InAppPurchaseManager Implementation!");
			// Returning before _initialized is set means Initialize can be called again once an
			// implementation has been assigned.
			return;
		}
		
		// Keeps the manager alive across scene loads.
		DontDestroyOnLoad(this);
		this._restoreEvents = new List<string>();
		this._initialized = true;
	}

	/// <summary>
	/// Unsubscribes every restore event name recorded by RegisterRestorePurchasesEvent; if the
	/// event manager is already gone there is nothing to remove.
	/// </summary>
	private void OnDestroy() {
		if(Singleton<EventManager>.exists) {
			if(this._restoreEvents != null) {			
				foreach(string restoreEvent in this._restoreEvents) {
					Singleton<EventManager>.Instance.RemoveEventListener(restoreEvent, this._HandleRestoreEvent);
				}
			}
		}
	}

	public void RegisterInAppPurchase(InAppPurchase inAppPurchase) {
		if(!this._initialized) {
			Debug.LogError("Tried to register an InAppPurchase without initializing InAppPurchaseManager!");
			return;
		}
		if(this.implementation != null) {
			this.implementation.RegisterInAppPurchase(inAppPurchase);
		}
		else {
			Debug.LogWarning("Tried to register InAppPurchase with id [" + inAppPurchase.productId + "] with no current InAppPurchaseManager Implementation!");
		}
	}

	public void LoadData() {
		if(!this._initialized) {
			Debug.LogError("Tried to load data without initializing InAppPurchaseManager!");
			return;
		}
		if(this.implementation != null) {
			// Subscribing only when no load is in progress keeps a second call from stacking
			// duplicate handlers; the handlers unsubscribe themselves when a result arrives.
			if(!this.implementation.isLoadingData) {
				this.implementation.DataLoaded += this._HandleDataLoaded;
				this.implementation.DataLoadFailed += this._HandleDataLoadFailed;
				this.implementation.LoadData();
			}
		}
		else {
			Debug.LogWarning("Tried to load data with no current InAppPurchaseManager Implementation!");
		}
	}

	public void Purchase(string productId, int quantity, Action<bool> resultCallback) {
		if(!this._initialized) {
			Debug.LogError("Tried to purchase an InAppPurchase without initializing InAppPurchaseManager!");
			return;
		}
		if(this.implementation != null) {
			this.implementation.Purchase(productId, quantity, resultCallback);
		}
		else {
			Debug.LogWarning("Tried to purchase " + quantity + " InAppPurchase(s) with id [" + productId + "] with no current InAppPurchaseManager Implementation!");
		}
	}

	public void RestorePurchases() {
		if(!this._initialized) {
			Debug.LogError("Tried to restore purchases without initializing InAppPurchaseManager!");
			return;
		}
		if(this.implementation != null) {
			this.implementation.RestorePurchases();
		}
		else {
			Debug.LogWarning("Tried to restore purchases with no current InAppPurchaseManager Implementation!");
		}
	}

	public void RegisterRestorePurchasesEvent(string eventName) {
		if(!this._initialized) {
			Debug.LogError("Tried to register restore purchases event without initializing InAppPurchaseManager!");
			return;
		}
		
		Singleton<EventManager>.Instance.AddEventListener(eventName, this._HandleRestoreEvent);
		// The name is recorded so OnDestroy can remove the listener.
		this._restoreEvents.Add(eventName);
	}
	
	/// <summary>
	/// Works without Initialize; returns the first purchase with a matching product id, or null if
	/// none matches or no implementation is set.
	/// </summary>
	public InAppPurchase GetInAppPurchaseByProductId(string productId) {
		if(this.implementation != null) {
			foreach(InAppPurchase inAppPurchase in this.implementation.inAppPurchases) {
				if(inAppPurchase.productId == productId) {
					return inAppPurchase;
				}
			}
		}
		return null;
	}
	
	public List<InAppPurchase> GetInAppPurchasesByGroupName(string groupName) {
		List<InAppPurchase> inAppPurchases = new List<InAppPurchase>();
		if(this.implementation != null) {
			foreach(InAppPurchase inAppPurchase in this.implementation.inAppPurchases) {
				// Group names compare by string value, so passing null collects purchases created
				// without a group.
				if(inAppPurchase.groupName == groupName) {
					inAppPurchases.Add(inAppPurchase);
				}
			}
		}
		return inAppPurchases;
	}
	
	private void _HandleRestoreEvent(BaseEvent evt) {
		this.RestorePurchases();
	}
	
	private void _HandleDataLoaded() {
		this.implementation.DataLoaded -= this._HandleDataLoaded;
		this.implementation.DataLoadFailed -= this._HandleDataLoadFailed;
		this._dataLoaded = true;
		Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(InAppPurchaseManager.DATA_LOADED));
	}
	
	private void _HandleDataLoadFailed() {
		this.implementation.DataLoaded -= this._HandleDataLoaded;
		this.implementation.DataLoadFailed -= this._HandleDataLoadFailed;
		// A failure clears _dataLoaded, so a previous successful load no longer counts.
		this._dataLoaded = false;
		Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(InAppPurchaseManager.DATA_LOAD_FAILED));
		
	}
	
	
	
	/// <summary>
	/// Explicit interface members expose this component's own GameObject and Transform to code
	/// holding only the interface.
	/// </summary>
	GameObject IInAppPurchaseManager.gameObject {
		get {
			return base.gameObject;
		}
	}

	Transform IInAppPurchaseManager.transform {
		get {
			return base.transform;
		}
	}
}
