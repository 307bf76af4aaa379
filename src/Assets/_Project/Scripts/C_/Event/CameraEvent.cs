/*
 * Camera event type names, each passed as eventTypeIn with optional data to BaseEvent.
 */
using UnityEngine;

public class CameraEvent : BaseEvent
{
	static public string ZOOM_DONE = "ZOOM_DONE";
	static public string MOVE = "MOVE";
	static public string ZOOM = "ZOOM";
	
	public CameraEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
	}
}
