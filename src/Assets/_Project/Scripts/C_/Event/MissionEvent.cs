/*
 * Mission event type names; STARTED and COMPLETED are bare words with no mission prefix in their
 * text, and the constructor forwards type and optional data to BaseEvent.
 */
using UnityEngine;

public class MissionEvent : BaseEvent
{
	static public string STARTED = "STARTED";	
	static public string ANALYTICS_COMPLETED = "ANALYTICS_COMPLETED";
	static public string COMPLETED = "COMPLETED";
	static public string STAR_EARNED = "STAR_EARNED";
	static public string STAR_EARNED_COMPLETE = "STAR_EARNED_COMPLETE";
	
	static public string MISSION_UPDATE_COMPLETED = "MISSION_UPDATE_COMPLETED";
	static public string ALL_MISSIONS_FINISHED = "ALL_MISSIONS_FINISHED";
	static public string SHOW_COMPLETED_CHECK = "SHOW_COMPLETED_CHECK";
	static public string CREATE_STAR = "CREATE_STAR";
	
	public MissionEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
	}
}
