/*
 * Pause menu state. Enable remembers the state it came from. BACK returns to that state and closes
 * the top popup, while restart and quit requests announce an aborted run with END_GAME and
 * ABORT_GAME_ENDED before handing off to the base handlers.
 */
using UnityEngine;

public class PauseStateController : BaseStateController {
	#region fields
	string _prevState;
	#endregion


	#region methods
	public override void Enable(string prevStateName, object data=null) {
		base.Enable(prevStateName, data);
		_prevState = prevStateName;
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BACK, _HandleBack);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.REQUEST_RESTART, _HandleRestart);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.REQUEST_QUIT, _HandleQuitGame);
	}
	
	public override void Disable(string prevStateName) {

		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BACK, _HandleBack);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.REQUEST_RESTART, _HandleRestart);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.REQUEST_QUIT, _HandleQuitGame);

			// These PopupEvent.CLOSED listeners belong to _DoRestart and _DoQuitGame, which are
			// defined outside this class; they are removed in case they are still registered when
			// the state ends.
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSED, _DoRestart);
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSED, _DoQuitGame);
		}
	}

	#region event handlers
	private void _HandleBack(BaseEvent evt) {
		// Removed first so a second BACK before the switch finishes does nothing.
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BACK, _HandleBack);

		// done with no worry about setting previous state
		Singleton<StateManager>.Instance.state = _prevState;
		// The previous state is restored before the pause popup on top is closed.
		Singleton<PopupManager>.Instance._CloseTopPopup();
	}

	protected override void _HandleRestart(BaseEvent evt) {
		// ABORT_GAME_ENDED marks a run that ended early, as opposed to the NORMAL_GAME_ENDED that
		// the BASK state sends.
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.END_GAME));
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ABORT_GAME_ENDED));
		base._HandleRestart(evt);
	}

	protected override void _HandleQuitGame(BaseEvent evt) {
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.END_GAME));
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ABORT_GAME_ENDED));
		base._HandleQuitGame(evt);
	}
	#endregion
	#endregion
}
