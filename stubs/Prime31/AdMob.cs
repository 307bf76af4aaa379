// Stand-in for Prime31's AdMob plug-in (iOS/Android): no ad is ever available; requests fail on the next frame through its events.
using System;
using System.Collections.Generic;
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

	private static List<Action> _answers = new List<Action>();

	static AdMob() {
		Engine.FrameStarting += _Answer;
		Engine.Resetting += _Reset;
	}

	public static void requestInterstital(string androidAdUnitId, string iosAdUnitId) {
		_answers.Add(delegate {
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
		_answers.Add(delegate {
			if(failedToReceiveAdEvent != null) {
				failedToReceiveAdEvent(NO_FILL);
			}
		});
	}

	public static void destroyBanner() {
	}

	private static void _Answer() {
		List<Action> answers = new List<Action>(_answers);
		_answers.Clear();
		foreach(Action answer in answers) {
			answer();
		}
	}

	private static void _Reset() {
		_answers.Clear();
		failedToReceiveAdEvent = null;
		interstitialFailedToReceiveAdEvent = null;
	}
}
