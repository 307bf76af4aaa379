/*
 * Maps state names to StateController components and switches between them when a StateEvent
 * arrives: the old controller is disabled and the new one is enabled with the event's data. Each
 * Update calls the current controller's UpdateController before the subclass hook. Subclasses
 * decide where events come from by overriding _Init, which runs in Awake, and register controllers
 * with AddStateController. One controller may serve several states, and moving between two states
 * it serves calls neither Disable nor Enable.
 */
using UnityEngine;
using System.Collections;

public class StateFlowController : MonoBehaviour {
	
	protected void _HandleStateChange(BaseEvent evt) {
		StateEvent stateEvent = (StateEvent)evt;
		
		//disable old controller
		StateController oldController = _currentStateController;
		
		// Hashtable returns null for an unregistered state, so the old controller is disabled and
		// nothing is enabled.
		_currentStateController = _stateControllers[stateEvent.stateName] as StateController;
		
		if (oldController != null && oldController != _currentStateController) {
			oldController.Disable(stateEvent.prevStateName);
		}
		
		//enable new controller
		if (_currentStateController != null && _currentStateController != oldController) {
			_currentStateController.Enable(stateEvent.prevStateName, evt.data);
		}
	}

	StateController _currentStateController;
	Hashtable _stateControllers = new Hashtable();

	protected StateController _stateController {
		get {return _currentStateController;}
	}

	void Awake () {
		_Init();
	}

	protected virtual void _Init() {
		
	}

	void OnDestroy() {
		_Cleanup();
	}

	/// <summary>
	/// Disable receives null as the previous state name. A controller registered under several
	/// names is passed to Destroy once for each name.
	/// </summary>
	protected virtual void _Cleanup() {
		if (_currentStateController != null) {
			_currentStateController.Disable(null);
			_currentStateController = null;
		}

		foreach (StateController stateController in _stateControllers.Values) {
			Destroy(stateController);
		}
		_stateControllers = null;
	}
	
	void Update () {
		if (_currentStateController != null) {
			_currentStateController.UpdateController();
		}

		_UpdateController();
	}

	protected virtual void _UpdateController() {

	}

	protected virtual void AddStateController(string state, StateController stateController) {
		if (_stateControllers.ContainsKey(state)) {
			// Registering a name that already has a controller destroys the previous controller
			// first, so the Add below cannot throw on a duplicate key.
			RemoveStateController(state);
		}
		_stateControllers.Add(state, stateController);
		stateController.stateFlowController = this;
	}

	protected virtual void RemoveStateController(string state) {
		StateController sc = (StateController)_stateControllers[state];
		_stateControllers.Remove(state);
		Destroy(sc);
	}

	protected void AddStateController(string[] states, StateController stateController) {
		foreach (string state in states) {
			AddStateController(state, stateController);
		}
	}
}
