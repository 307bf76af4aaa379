/// <summary>
/// Groups an event name, a leaderboard id and the name of a score variable.
/// </summary>
public struct ReportScoreEventStruct {
	public string eventName;
	public string leaderBoardId;
	public string scoreVarName;
}
