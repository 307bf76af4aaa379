// Stand-in for Chartboost's CBManager (Unity SDK 3.x/4.x): its events, raised on the next frame; no ad is ever found.
using System;
using UnityEngine;

namespace Chartboost {
	public class CBManager : MonoBehaviour {
		public enum CBImpressionError {
			NoAdFound
		}

		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string, CBImpressionError> didFailToLoadInterstitialEvent;
		public static event Action<CBImpressionError> didFailToLoadMoreAppsEvent;

		static CBManager() {
			Engine.Resetting += _Reset;
		}

		/// <summary>
		/// Fails every interstitial request with NoAdFound a frame later; unlike the SDK, this stub
		/// never raises didCacheInterstitialEvent.
		/// </summary>
		internal static void AnswerInterstitial(string location) {
			Engine.NextFrame(delegate {
				if(didFailToLoadInterstitialEvent != null) {
					didFailToLoadInterstitialEvent(location, CBImpressionError.NoAdFound);
				}
			});
		}

		internal static void AnswerMoreApps() {
			Engine.NextFrame(delegate {
				if(didFailToLoadMoreAppsEvent != null) {
					didFailToLoadMoreAppsEvent(CBImpressionError.NoAdFound);
				}
			});
		}

		private static void _Reset() {
			didCacheInterstitialEvent = null;
			didFailToLoadInterstitialEvent = null;
			didFailToLoadMoreAppsEvent = null;
		}
	}
}
