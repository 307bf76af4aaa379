/*
 * Opens by sliding the popup down from local y 1200 to 0 over 0.3 seconds. It closes by sliding
 * back up, then deactivates itself and calls _OnClosed when the tween ends.
 */
using UnityEngine;
using System.Collections;

public class ModalPopup : Popup 
{
	public override void	SetInitialPosition(float zPos) {
		base.SetInitialPosition(zPos);
		
		Vector3 position = transform.localPosition;
		position.y = 1200;
		position.z = zPos;
		gameObject.transform.localPosition = position;
	}
	
	public override void	HandlePopupOpen() {
		base.HandlePopupOpen();

		gameObject.SetActive(true);
		
		Hashtable tweenSettings = new Hashtable();
		tweenSettings.Add("y",0);
		tweenSettings.Add("time",0.3f);
		// These tweens ignore timeScale, so they still run while the game is paused at timeScale
		// 0.
		tweenSettings.Add("ignoretimescale",true);
		tweenSettings.Add("islocal",true);
		
		iTween.MoveTo(gameObject,tweenSettings);
	}
	
	public override void	HandlePopupClose() {
		Hashtable tweenSettings = new Hashtable();
		tweenSettings.Add("y",1200);
		tweenSettings.Add("time",0.3f);
		tweenSettings.Add("ignoretimescale",true);
		tweenSettings.Add("islocal",true);
		tweenSettings.Add("oncomplete","_HandlePopupClosed");
		tweenSettings.Add("oncompletetarget",gameObject);
		
		iTween.MoveTo(gameObject,tweenSettings);
	}
	
	private void _HandlePopupOpenend()
	{
		_OnOpened();
	}
	
	private void _HandlePopupClosed()
	{
		gameObject.SetActive(false);
		_OnClosed();
	}
}
