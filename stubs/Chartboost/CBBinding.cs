// Stand-in for Chartboost's CBBinding (Unity SDK 3.x/4.x): every interstitial and more-apps request fails with no ad found.
namespace Chartboost {
	public static class CBBinding {
		private const string DEFAULT_LOCATION = "Default";

		public static void init(string appId, string appSignature) {
		}

		public static void cacheInterstitial(string location) {
			CBManager.AnswerInterstitial(location != null ? location : DEFAULT_LOCATION);
		}

		public static void showInterstitial(string location) {
			CBManager.AnswerInterstitial(location != null ? location : DEFAULT_LOCATION);
		}

		public static void cacheMoreApps() {
			CBManager.AnswerMoreApps();
		}

		public static void showMoreApps() {
			CBManager.AnswerMoreApps();
		}

		public static void pause(bool paused) {
		}

		/// <summary>No Chartboost view is open to close: the back button is left to the game.</summary>
		public static bool onBackPressed() {
			return false;
		}

		public static void destroy() {
		}
	}
}
