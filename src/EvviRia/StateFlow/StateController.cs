/*
 * Base for per-state behaviour. StateFlowController calls Enable when a state is entered, Disable
 * when it is left and UpdateController every frame. Subclasses override these and _Init, which
 * runs in Start.
 */
using UnityEngine;

public class StateController : MonoBehaviour {

	protected StateFlowController _stateFlowController;

	public StateFlowController stateFlowController {
		set {_stateFlowController = value;}
	}

	void Start () {
		_Init();
	}

	protected virtual void _Init() {}

	public virtual void Disable(string prevStateName) {}

	public virtual void Enable(string prevStateName, object data = null) {}

	public virtual void UpdateController() {
		
	}
}
