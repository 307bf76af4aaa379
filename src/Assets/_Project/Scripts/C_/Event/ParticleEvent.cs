/*
 * Paired start and stop event type names for snow, wind and confetti; the constructor forwards
 * type and optional data to BaseEvent.
 */
using UnityEngine;

public class ParticleEvent : BaseEvent
{
	static public string SNOW_START = "SNOW_START";
	static public string SNOW_STOP = "SNOW_STOP";
	static public string WIND_START = "WIND_START";
	static public string WIND_STOP = "WIND_STOP";
	static public string CONFETTI_START = "CONFETTI_START";
	static public string CONFETTI_STOP = "CONFETTI_STOP";
	
	public ParticleEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
	}
}
