/*
 * Flow controller driven by its own StateMachine, created in Awake through _Init, so changing
 * stateMachine's state switches controllers directly without going through EventManager.
 */
using UnityEngine;

public class StateMachineFlowController : StateFlowController {

	StateMachine _stateMachine;
	public StateMachine stateMachine {
		get {return _stateMachine;}
	}
	protected override void _Init () {
		_stateMachine = new StateMachine();
		_stateMachine.StateChange += _HandleStateChange;
	}

	protected override void _Cleanup () {
		base._Cleanup();
		if (_stateMachine != null) {
			_stateMachine.StateChange -= _HandleStateChange;
		}
	}
}
