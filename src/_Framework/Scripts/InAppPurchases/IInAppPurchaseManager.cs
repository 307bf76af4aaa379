/*
 * Contract for a purchase manager: products are registered, their data is loaded with DataLoaded
 * or DataLoadFailed as the outcome, and a purchase reports success through a bool callback.
 */
using System;
using UnityEngine;

public interface IInAppPurchaseManager {
	event Action DataLoaded;
	event Action DataLoadFailed;

	bool isAvailable { get; }
	bool isEnabled { get; }
	bool isLoadingData { get; }
	InAppPurchase[] inAppPurchases { get; }
	GameObject gameObject { get; }
	Transform transform { get; }

	void Initialize();

	void RegisterInAppPurchase(InAppPurchase inAppPurchase);

	void LoadData();

	void Purchase(string productId, int quantity, Action<bool> resultCallback);

	void RestorePurchases();
}
