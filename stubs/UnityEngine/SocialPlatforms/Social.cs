// Stand-in for UnityEngine.Social and the GameCenterPlatform (Unity 4): a local platform on which no user is signed in;
// every request answers at once through its callback, with failure or nothing.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Social {
		private class LocalUser : ILocalUser {
			public string userName {
				get { return ""; }
			}

			public string id {
				get { return ""; }
			}

			public void Authenticate(Action<bool> callback) {
				if(callback != null) {
					callback(false);
				}
			}
		}

		private class Leaderboard : ILeaderboard {
			public string id { get; set; }
			public UserScope userScope { get; set; }
			public TimeScope timeScope { get; set; }

			public IScore[] scores {
				get { return new IScore[0]; }
			}

			public void LoadScores(Action<bool> callback) {
				if(callback != null) {
					callback(false);
				}
			}
		}

		private static ILocalUser _localUser = new LocalUser();

		public static ILocalUser localUser {
			get { return _localUser; }
		}

		public static ILeaderboard CreateLeaderboard() {
			return new Leaderboard();
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) {
			if(callback != null) {
				callback(new IAchievement[0]);
			}
		}

		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) {
			if(callback != null) {
				callback(new IUserProfile[0]);
			}
		}

		/// <summary>No user is signed in: the report fails.</summary>
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			if(callback != null) {
				callback(false);
			}
		}

		/// <summary>No user is signed in: the report fails.</summary>
		public static void ReportScore(long score, string board, Action<bool> callback) {
			if(callback != null) {
				callback(false);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {
	public class GameCenterPlatform {
		public static void ResetAllAchievements(Action<bool> callback) {
			if(callback != null) {
				callback(false);
			}
		}

		public static void ShowDefaultAchievementCompletionBanner(bool value) {
		}

		public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope) {
		}
	}
}
