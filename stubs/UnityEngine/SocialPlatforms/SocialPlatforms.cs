// Stand-in for UnityEngine.SocialPlatforms (Unity 4): the interfaces, enums and Range the game uses, and Impl.Achievement.
using System;

namespace UnityEngine.SocialPlatforms {
	public enum UserScope {
		FriendsOnly = 1
	}

	public enum TimeScope {
		Today = 0,
		Week = 1,
		AllTime = 2
	}

	public enum UserState {
		Online = 0
	}

	public struct Range {
		public int from;
		public int count;
	}

	public interface IUserProfile {
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile {
		void Authenticate(Action<bool> callback);
	}

	public interface IScore {
		long value { get; }
		string formattedValue { get; }
		string userID { get; }
	}

	public interface IAchievement {
		string id { get; }
		double percentCompleted { get; }
	}

	public interface ILeaderboard {
		string id { get; set; }
		UserScope userScope { get; set; }
		TimeScope timeScope { get; set; }
		IScore[] scores { get; }
		void LoadScores(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.Impl {
	public class Achievement : IAchievement {
		private string _id;
		private double _percentCompleted;

		/// <summary>
		/// This stub keeps only id and percentCompleted and drops completed, hidden and
		/// lastReportedDate, which Unity's Achievement stores and exposes.
		/// </summary>
		public Achievement(string id, double percentCompleted, bool completed, bool hidden, DateTime lastReportedDate) {
			_id = id;
			_percentCompleted = percentCompleted;
		}

		public string id {
			get { return _id; }
		}

		public double percentCompleted {
			get { return _percentCompleted; }
		}
	}
}
