/*
 * Text bubble event names whose text carries a TBE_ prefix, so the text differs from the field
 * names.
 */
using UnityEngine;

public class TextBubbleEvent : BaseEvent
{
	static public string INIT = "TBE_INIT";
	static public string OPEN_COMPLETED = "TBE_OPEN_COMPLETED";
	static public string CLOSE_COMPLETED = "TBE_CLOSE_COMPLETED";
	
	public TextBubbleEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
	}
}
