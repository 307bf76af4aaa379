/*
 * Base for in-play states. Enable allows rotation and hooks popup events: an opening popup pauses
 * the game and hides the pause button, and the button returns once no popups remain. Each
 * UpdateController call, unless the game is paused, checks Health and, at zero or below,
 * dispatches GAME_OVER and switches to PLACE_ROOF.
 */
using UnityEngine;

public class GameStateController : BaseStateController {
	#region consts
	#endregion


	#region public vars
	#endregion


	#region fields and properties
	#endregion


	#region methods
	public override void Enable(string prevStateName, object data=null) {
		base.Enable(prevStateName, data);
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.OPEN, _HandlePopupOpen);
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.CLOSED, _HandlePopupClosed);

		Singleton<VarManager>.Instance.SetVar<int>("RotationAllowed", 1);
	}

	public override void Disable(string prevStateName) {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.OPEN, _HandlePopupOpen);
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSED, _HandlePopupClosed);
		}
	}

	public override void UpdateController() {
		if(Singleton<GameManager>.Instance.paused) return;

		// Example: Health dropping from 1 to 0 ends the run on the next unpaused update.
		if (Singleton<VarManager>.Instance.GetVar<int>("Health") <= 0) {
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.GAME_OVER));
			Singleton<StateManager>.Instance.state = "PLACE_ROOF";
		}
	}

	private void _HandlePopupOpen(BaseEvent evt) {
		Singleton<GameManager>.Instance.paused = true;
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.HIDE_PAUSE_BUTTON));
	}

	private void _HandlePopupClosed(BaseEvent evt) {
		// A count of zero or below means the last popup has just closed.
		if(Singleton<PopupManager>.Instance.openPopupCount <= 0) {
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SHOW_PAUSE_BUTTON));
		}
	}
	#endregion
}
