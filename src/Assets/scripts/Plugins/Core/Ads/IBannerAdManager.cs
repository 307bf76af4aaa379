using UnityEngine;

public interface IBannerAdManager
{
	GameObject gameObject { get; }
	Transform transform { get; }

	void Initialize();

	bool ShowBannerAd();

	void HideBannerAd();
}
