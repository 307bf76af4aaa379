/// <summary>
/// Pairs a leaderboard id with a long score value.
/// </summary>
public class LeaderboardScore {
	public string leaderboardId;
	public long score;
}
