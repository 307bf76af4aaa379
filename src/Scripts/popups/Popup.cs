using UnityEngine;

/*
 * Base of the popups that the PopupManager opens and closes.
 *
 * The PopupManager instantiates the prefab (Awake: _Init), calls SetInitialPosition and HandlePopupOpen;
 * a popup calls _OnOpened when its open animation is done (HandlePopupOpened, then PopupEvent.POPUP_OPENED).
 * On close the PopupManager calls HandlePopupClose; the popup calls _OnClosed when it is gone from view,
 * which dispatches PopupEvent.CLOSED and destroys it (OnDestroy: _Cleanup).
 */
public class Popup : MonoBehaviour
{
	private bool _closed;

	private void Awake()
	{
		_Init();
	}

	private void OnDestroy()
	{
		_Cleanup();
	}

	protected virtual void _Init()
	{
	}

	protected virtual void _Cleanup()
	{
	}

	public virtual void SetInitialPosition(float zPos)
	{
		Vector3 position = transform.localPosition;
		position.z = zPos;
		transform.localPosition = position;
	}

	public virtual void HandlePopupOpen()
	{
	}

	public virtual void HandlePopupOpened()
	{
	}

	// Without a close animation the popup is closed at once
	public virtual void HandlePopupClose()
	{
		_OnClosed();
	}

	protected void _OnOpened()
	{
		HandlePopupOpened();
		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.POPUP_OPENED));
	}

	// The status sent with CLOSED is the number of popups still open
	protected void _OnClosed()
	{
		if(_closed)
		{
			return;
		}
		_closed = true;

		Destroy(gameObject);
		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.CLOSED, Singleton<PopupManager>.Instance.openPopupCount));
	}
}
