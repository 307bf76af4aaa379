/*
 * State change event whose constructor stores the new and previous state names, read-only
 * afterwards, next to BaseEvent's type and data; CHANGE is its one type name.
 */
using UnityEngine;

public class StateEvent : BaseEvent
{
	public StateEvent(string eventTypeIn, string stateNameIn, string prevStateNameIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
		_stateName = stateNameIn;
		_prevStateName = prevStateNameIn;
	}
	
	static public string CHANGE = "CHANGE";
	
	public string stateName { get { return _stateName; } }
	public string prevStateName { get { return _prevStateName; } }
	
	// Member vars
	
	private string _stateName;
	private string _prevStateName;
}
