/*
 * Progress event with one LEVEL_UP name, the same text as GameEvent.LEVEL_UP.
 */
using UnityEngine;

public class ProgressEvent : BaseEvent
{
	static public string LEVEL_UP = "LEVEL_UP";
	
	public ProgressEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
	}
}
