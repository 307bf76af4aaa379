/*
 * A banner ad service, identified by id, that shows and hides banners.
 */
using UnityEngine;

public interface IBannerAdManager
{
	string id { get; }
	GameObject gameObject { get; }
	Transform transform { get; }

	void Initialize();

	bool ShowBannerAd();

	void HideBannerAd();
}
