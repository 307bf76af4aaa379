/*
 * Holds the current state name and its data. Each ChangeState, including assigning state, replaces
 * both and raises StateChange with a StateEvent that carries the new name, the previous name and
 * the data. The event fires even when the new state equals the old one, and nothing is raised when
 * no handler is subscribed.
 */
using UnityEngine;

public class StateMachine {
	public event StateMachineHandler StateChange;
	public delegate void StateMachineHandler(StateEvent evt);
	string _state;
	public string state {
		get {return _state;}
		set {ChangeState(value, null);}
	}

	object _stateData;
	public object stateData {
		get {return _stateData;}
	}
	
	/// <summary>
	/// The fields are updated before the event, so handlers that read state or stateData see the
	/// new values.
	/// </summary>
	public void ChangeState(string state, object data = null) {
		string oldState = _state;
		_state = state;
		_stateData = data;
		
		OnStateChange(state, oldState, data);
	}
	
	private void OnStateChange(string stateName, string prevStateName, object data = null) {
		if (StateChange != null) {
			StateEvent stateEvent = new StateEvent(StateEvent.CHANGE, stateName, prevStateName, data);
			StateChange(stateEvent);
		}
	}
}
