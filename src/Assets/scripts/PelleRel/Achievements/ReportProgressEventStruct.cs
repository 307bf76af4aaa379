/// <summary>
/// Pairs an event name with an achievement id, both plain strings.
/// </summary>
public struct ReportProgressEventStruct
{
	public string eventName;
	public string achievementId;
}
