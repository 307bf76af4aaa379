/// <summary>
/// Plain data holder that pairs an event name with a checkpoint value and a weight.
/// </summary>
public class EventDistributionEntry
{
	public string eventName;
	public float  checkpoint;
	public float  weight;

	public EventDistributionEntry(string eventNameIn, float checkpointIn, float weightIn)
	{
		eventName        = eventNameIn;
		checkpoint        = checkpointIn;
		weight    = weightIn;
	}
}
