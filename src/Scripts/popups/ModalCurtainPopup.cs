/*
 * Drives the curtain shared by popups. CLOSE_CURTAIN plays the Show movement; when Show finishes
 * it dispatches CURTAIN_CLOSED. The Hide movement then plays and dispatches CURTAIN_OPENED. If the
 * event data was true, Hide also waits for POPUP_OPENED, in either order.
 */
using UnityEngine;

public class ModalCurtainPopup : MonoBehaviour
{
	private StateChangeMovement _show;
	private StateChangeMovement _hide;
	private bool				_waitForPopupOpened;
	private bool				_popupOpenend;
	private bool				_showCompleted;

	private void Start()
	{
		// Show and Hide are picked by label from this object's StateChangeMovement components.
		// Other labels are ignored, and with duplicate labels the last one wins.
		StateChangeMovement[] scms = GetComponents<StateChangeMovement>();
		foreach(StateChangeMovement scm in scms)
		{
			if(scm.label == "Show")
			{
				_show = scm;
			}
			if(scm.label == "Hide")
			{
				_hide = scm;
			}
		}

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.CLOSE_CURTAIN,_HandleOpenCurtain);
	}

	private void OnDestroy()
	{
		_show.movementComplete -= _HandleShowComplete;

		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CLOSE_CURTAIN,_HandleOpenCurtain);
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.POPUP_OPENED,_HandlePopupOpened);
		}
	}
	
	private void _HandleOpenCurtain(BaseEvent evt)
	{
		// Only a boxed true makes the curtain wait. With null or false it lifts as soon as Show
		// completes.
		_waitForPopupOpened = (evt.data != null && ((bool)evt.data) == true);
		_popupOpenend = false;
		if(_waitForPopupOpened)
		{
			Singleton<EventManager>.Instance.AddEventListener(PopupEvent.POPUP_OPENED,_HandlePopupOpened);
		}

		_showCompleted = false;
		_show.movementComplete += _HandleShowComplete;
		_show.Move(false);
	}

	private void	_HandlePopupOpened(BaseEvent evt)
	{
		Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.POPUP_OPENED,_HandlePopupOpened);
		_popupOpenend = true;
		_CheckForHide ();
	}

	private void _HandleShowComplete(StateChangeMovement stm)
	{
		if(stm == _show)
		{
			_show.movementComplete -= _HandleShowComplete;
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.CURTAIN_CLOSED, null));
			_showCompleted = true;
			_CheckForHide();
		}
	}

	private void _CheckForHide()
	{
		// Called from both completion paths, so Hide starts once both conditions hold, whichever
		// comes last.
		if(_showCompleted && (!_waitForPopupOpened || _popupOpenend))
		{
			_hide.movementComplete += _HandleHideComplete;
			_hide.Move(false);
		}
	}

	private void _HandleHideComplete(StateChangeMovement stm)
	{
		if(stm == _hide)
		{
			_hide.movementComplete -= _HandleHideComplete;
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.CURTAIN_OPENED, null));
		}
	}
}
