// Stand-in for Prime31's AdMob plug-in (iOS/Android): no ad is ever available; requests fail on the next frame through its events.
using System;
using UnityEngine;

public enum AdMobBanner {
	SmartBanner
}

public enum AdMobLocation {
	BottomCenter
}

public static class AdMob {
	public const string NO_FILL = "No fill";

	public static event Action<string> failedToReceiveAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;

	static AdMob() {
		Engine.Resetting += _Reset;
	}

	/// <summary>
	/// The plug-in loads an ad here; this stub only reports a no-fill failure on the next frame.
	/// </summary>
	public static void requestInterstital(string androidAdUnitId, string iosAdUnitId) {
		Engine.NextFrame(delegate {
			if(interstitialFailedToReceiveAdEvent != null) {
				interstitialFailedToReceiveAdEvent(NO_FILL);
			}
		});
	}

	public static bool isInterstitalReady() {
		return false;
	}

	public static void displayInterstital() {
	}

	public static void createBanner(string androidAdUnitId, string iosAdUnitId, AdMobBanner type, AdMobLocation placement) {
		Engine.NextFrame(delegate {
			if(failedToReceiveAdEvent != null) {
				failedToReceiveAdEvent(NO_FILL);
			}
		});
	}

	public static void destroyBanner() {
	}

	private static void _Reset() {
		failedToReceiveAdEvent = null;
		interstitialFailedToReceiveAdEvent = null;
	}
}
