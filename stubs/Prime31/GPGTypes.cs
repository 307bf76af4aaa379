// Stand-in for Prime31's Play Game Services data classes: GPGLeaderboardTimeScope, GPGPlayerInfo, GPGScore, GPGAchievementMetadata.
public enum GPGLeaderboardTimeScope {
	Today = 1,
	ThisWeek = 2,
	AllTime = 3
}

public class GPGPlayerInfo {
	public string playerId;
	public string name;
}

public class GPGScore {
	public string playerId;
	public string displayName;
	public string formattedScore;
	public long value;
}

public class GPGAchievementMetadata {
	public string achievementId;
	/// <summary>0 unlocked, 1 revealed, 2 hidden.</summary>
	public int state;
	/// <summary>From 0 to 1.</summary>
	public float progress;
	public long lastUpdatedTimestamp;
}
