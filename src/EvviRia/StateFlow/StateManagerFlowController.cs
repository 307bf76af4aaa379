/*
 * Flow controller that listens for StateEvent.CHANGE on EventManager, so it follows StateManager
 * and any other sender of that event type. It unsubscribes on destroy only if EventManager still
 * exists.
 */
using UnityEngine;

public class StateManagerFlowController : StateFlowController {

	protected override void _Init () {
		Singleton<EventManager>.Instance.AddEventListener(StateEvent.CHANGE, _HandleStateChange);
	}

	protected override void _Cleanup () {
		base._Cleanup ();
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE, _HandleStateChange);
		}
	}
}
