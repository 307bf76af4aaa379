// Stand-in for Chartboost's CBManager (Unity SDK 3.x/4.x): its events, raised on the next frame; no ad is ever found.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Chartboost {
	public class CBManager : MonoBehaviour {
		public enum CBImpressionError {
			NoAdFound
		}

		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string, CBImpressionError> didFailToLoadInterstitialEvent;
		public static event Action<CBImpressionError> didFailToLoadMoreAppsEvent;

		private static List<Action> _answers = new List<Action>();

		static CBManager() {
			Engine.FrameStarting += _Answer;
			Engine.Resetting += _Reset;
		}

		internal static void AnswerInterstitial(string location) {
			_answers.Add(delegate {
				if(didFailToLoadInterstitialEvent != null) {
					didFailToLoadInterstitialEvent(location, CBImpressionError.NoAdFound);
				}
			});
		}

		internal static void AnswerMoreApps() {
			_answers.Add(delegate {
				if(didFailToLoadMoreAppsEvent != null) {
					didFailToLoadMoreAppsEvent(CBImpressionError.NoAdFound);
				}
			});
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
			didCacheInterstitialEvent = null;
			didFailToLoadInterstitialEvent = null;
			didFailToLoadMoreAppsEvent = null;
		}
	}
}
