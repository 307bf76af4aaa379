/*
 * Both open and close go through the shared curtain. Opening hides the popup and requests
 * CLOSE_CURTAIN. When CURTAIN_CLOSED arrives, the popup builds its background, moves into view and
 * calls _OnOpened. Closing requests the curtain again and, on CURTAIN_CLOSED, parks the popup at y
 * 2 and calls _OnClosed.
 */
using UnityEngine;

public class BasePopup : Popup
{
	protected float _zPos;

	public override void	SetInitialPosition(float zPosIn) {
		_zPos = zPosIn;
		base.SetInitialPosition(_zPos);
		
		// The popup waits at y 2 until the curtain covers the screen. _HandleCurtainClosed moves
		// it to y 0.
		gameObject.transform.position = new Vector3(0, 2, _zPos);

		iTween.Init(gameObject);
	}

	protected override void _Cleanup()
	{
		base._Cleanup();

		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CURTAIN_CLOSED, _HandleCurtainClosed);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CURTAIN_CLOSED, _HandlePopupClosed);
		}
	}

	public override void	HandlePopupOpen() {
		base.HandlePopupOpen();

		gameObject.SetActive(false);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.CURTAIN_CLOSED, _HandleCurtainClosed);
		// Passing true makes ModalCurtainPopup keep the curtain down until POPUP_OPENED arrives.
		// Closing passes null, so the curtain lifts right after covering.
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.CLOSE_CURTAIN, true));
	}
	
	public override void	HandlePopupClose() {
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.CURTAIN_CLOSED, _HandlePopupClosed);
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.CLOSE_CURTAIN, null));
	}

	protected virtual void _CreateBackground()
	{
		string resourceName = (Singleton<VarManager>.Instance.GetVar<bool>("HIGH_QUALITY")) ? "POPUP_BACKGROUND_CLOUDS" : "POPUP_BACKGROUND_CLOUDS_LOW_QUALITY";
		GameObject BackgroundClouds = NGUITools.AddChild(gameObject, Singleton<ResourceManager>.Instance.GetByName(resourceName));

		Vector3 localPosition = BackgroundClouds.transform.localPosition;
		localPosition.z = 10;
		BackgroundClouds.transform.localPosition = localPosition;
	}

	protected void _HandleCurtainClosed(BaseEvent evt)
	{
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CURTAIN_CLOSED, _HandleCurtainClosed);

		// Runs on every open and adds a fresh background child each time. Subclasses override it
		// to add none.
		_CreateBackground();

		gameObject.SetActive(true);
		
		gameObject.transform.position = new Vector3(0, 0, _zPos);

		_OnOpened();	
	}

	protected void _HandlePopupClosed(BaseEvent evt)
	{
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CURTAIN_CLOSED, _HandlePopupClosed);
		
		gameObject.transform.position = new Vector3(0, 2, _zPos);
		
		_OnClosed();
	}
}
