/*
 * Shake event type names: two kinds of start, heavy permanent and large brick, and one stop for
 * whichever shake is current.
 */
using UnityEngine;

public class ShakeEvent : BaseEvent
{
	static public string START_PERMANENT_HEAVY_SHAKE = "START_PERMANENT_HEAVY_SHAKE";
	static public string START_LARGE_BRICK_SHAKE = "START_LARGE_BRICK_SHAKE";
	static public string STOP_CURRENT_SHAKE = "STOP_CURRENT_SHAKE";
	
	public ShakeEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
	}
}
