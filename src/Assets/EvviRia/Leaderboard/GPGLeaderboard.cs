/*
 * Holds a leaderboard id, range, time scope and user scope. PlayStoreManager builds one for each
 * leaderboard and scope pair and passes it to its load-scores command. Every other member returns
 * a fixed value: loading false, localUserScore and scores null, maxRange 0 and title empty.
 * LoadScores and SetUserFilter do nothing, and LoadScores never invokes its callback.
 */
using UnityEngine.SocialPlatforms;
using System;
using Range = UnityEngine.SocialPlatforms.Range;

public class GPGLeaderboard : ILeaderboard {
	
	private string _id;
	private Range _range;
	private TimeScope _timeScope;
	private UserScope _userScope;

	public GPGLeaderboard() {

	}

	public string id {
		get {return _id;}
		set {_id = value;}
	}

	public bool loading {
		get {return false;}
	}

	public IScore localUserScore {
		get {return null;}
	}

	public uint maxRange {
		get {return 0;}
	}

	public Range range {
		get {return _range;}
		set {_range = value;}
	}

	public IScore[] scores {
		get {return null;}
	}

	public TimeScope timeScope {
		get {return _timeScope;}
		set {_timeScope = value;}
	}

	public string title {
		get {return string.Empty;}
	}

	public UserScope userScope {
		get {return _userScope;}
		set {_userScope = value;}
	}

	public void LoadScores(Action<bool> callback) {

	}

	public void SetUserFilter(string[] userIDs) {

	}
}
