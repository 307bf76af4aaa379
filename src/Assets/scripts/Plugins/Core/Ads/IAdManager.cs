/*
 * An ad service, identified by id, that shows an ad on request.
 */
using UnityEngine;

public interface IAdManager
{
	string id { get; }
	GameObject gameObject { get; }
	Transform transform { get; }

	void Initialize();

	bool ShowAd();
}
