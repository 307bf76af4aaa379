/*
 * Singleton that owns a StateMachine and re-dispatches each of its StateEvents through
 * EventManager, where StateManagerFlowController listens. Init must be called before state or
 * ChangeState, because it creates the machine. Setting state is the same as calling ChangeState
 * with null data.
 */
using UnityEngine;

/** State manager that uses an Event Manager to fire events */
public class StateManager : Singleton<StateManager> {
	
	void Start () {
		// Keeps the whole GameObject, not just this component, across scene loads.
		DontDestroyOnLoad(transform.gameObject);
	}
	
	public void Init() {
		_stateMachine = new StateMachine();
		_stateMachine.StateChange += _HandleStateChange;
	}

	StateMachine _stateMachine;
	string _state;
	public string state {
		get {return _stateMachine.state;}
		set {_stateMachine.state = value;}
	}
	
	public void ChangeState(string state, object data) {
		_stateMachine.ChangeState(state, data);
	}
	
	private void _HandleStateChange(StateEvent evt) {
		Singleton<EventManager>.Instance.DispatchEvent(evt);
	}
}
