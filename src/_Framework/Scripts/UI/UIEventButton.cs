/*
 * On click, dispatches an event whose type is the picked event name, optionally after a yes/no
 * prompt. It listens for the prompt answers and requests the prompt by promptId. On either answer
 * it removes its listeners and closes the top popup, dispatching only on yes.
 */
using UnityEngine;

public class UIEventButton : MonoBehaviour {
	public bool promptToConfirm;
	public string promptId;
	public EventPicker eventPicker = new EventPicker();

	public UIEventButton() {
	}

	private void OnClick() {
		if(this.promptToConfirm) {
			Singleton<EventManager>.Instance.AddEventListener(PopupEvent.YES, this._HandlePromtConfirm);
			Singleton<EventManager>.Instance.AddEventListener(PopupEvent.NO, this._HandlePromtDeny);
			Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.OPEN_PROMPT, this.promptId));
		}
		else {
			this._Execute();
		}
	}

	private void _Execute() {
		Singleton<EventManager>.Instance.DispatchEvent(new BaseEvent(this.eventPicker.selected));
	}

	private void _HandlePromtConfirm(BaseEvent evt) {
		this._RemoveListeners();
		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.CLOSE_TOP_POPUP));
		this._Execute();
		// Consuming the answer stops EventManager from passing it to later listeners, such as
		// other buttons waiting on a prompt.
		evt.Consume();
	}

	private void _HandlePromtDeny(BaseEvent evt) {
		this._RemoveListeners();
		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.CLOSE_TOP_POPUP));
		evt.Consume();
	}

	private void _RemoveListeners() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.YES, this._HandlePromtConfirm);
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.NO, this._HandlePromtDeny);
		}
	}

	private void OnDestroy() {
		this._RemoveListeners();
	}
}
