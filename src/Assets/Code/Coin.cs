/*
 * Holds coin speed-up thresholds and appearance delays as public constants, plus a private method
 * that destroys the coin's GameObject.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	public const int MINOR_SPEEDUP_THRESHOLD = 4;
    public const int MAJOR_SPEEDUP_THRESHOLD = 10;

    public const float DEFAULT_APPEARANCE_DELAY = 0.3f;
    public const float MINOR_SPEEDUP_APPEARANCE_DELAY = 0.22f;
    public const float MAJOR_SPEEDUP_APPEARANCE_DELAY = 0.14f;

    private void removeCoin() {
		Destroy(gameObject);
	}
}
