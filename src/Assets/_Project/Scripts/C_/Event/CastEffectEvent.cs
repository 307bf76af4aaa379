/*
 * Cast effect event type names, with matching _DONE names for the dark sky and dark clouds steps;
 * the constructor hands type and data to BaseEvent.
 */
using UnityEngine;

public class CastEffectEvent : BaseEvent 
{
	static public string DARK_SKY = "DARK_SKY";
	static public string DARK_SKY_DONE = "DARK_SKY_DONE";

	static public string DARK_CLOUDS = "DARK_CLOUDS";
	static public string DARK_CLOUDS_DONE = "DARK_CLOUDS_DONE";
	static public string CAST_EFFECT_STARTED = "CAST_EFFECT_STARTED";
	static public string CAST_EFFECT_COMPLETE = "CAST_EFFECT_COMPLETE";
	
	public CastEffectEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
	}
}
