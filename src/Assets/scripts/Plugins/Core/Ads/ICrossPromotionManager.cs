/*
 * A cross-promotion service that is initialized, then shown on request.
 */
using UnityEngine;

public interface ICrossPromotionManager
{
	GameObject gameObject { get; }
	Transform transform { get; }

	void Initialize();

	bool ShowCrossPromotion();
}
