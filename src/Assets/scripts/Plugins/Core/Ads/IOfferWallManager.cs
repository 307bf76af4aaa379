/*
 * An offer wall service that raises currencyEarned with an int amount.
 */
using System;
using UnityEngine;

public interface IOfferWallManager
{
	event Action<int> currencyEarned;

	GameObject gameObject { get; }
	Transform transform { get; }

	void Initialize();

	bool ShowOfferWall();
}
