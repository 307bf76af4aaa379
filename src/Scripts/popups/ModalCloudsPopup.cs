/*
 * Hides popup changes behind a sweep of three cloud layers. Opening slides the layers in from the
 * left and, while they cover the screen, shows the Modal child before the layers leave to the
 * right. Closing repeats the sweep, hides Modal halfway, then deactivates the popup and calls
 * _OnClosed.
 */
using UnityEngine;
using System.Collections;

public class ModalCloudsPopup : Popup 
{
	private GameObject _cloudsFront1;
	private GameObject _cloudsFront2;
	private GameObject _cloudsBack;

	private GameObject _modal;
	
	/// <summary>
	/// Seconds for each half of the sweep, so a full pass takes 1.6 seconds. Because
	/// ignoretimescale is false, the tweens follow Time.timeScale.
	/// </summary>
	private float _openTime = 0.8f;
	
	public override void SetInitialPosition(float zPos) {
		base.SetInitialPosition(zPos);
		
		_cloudsFront1 = ZentaVel.FindChildByName(gameObject, "TransistionCloudsFront1");
		_cloudsFront2 = ZentaVel.FindChildByName(gameObject, "TransistionCloudsFront2");
		_cloudsBack   = ZentaVel.FindChildByName(gameObject, "TransistionCloudsBack");

		_modal = ZentaVel.FindChildByName(gameObject, "Modal");

		// These are the left-hand start points. _LeftToMiddle resets these same x values, so each
		// pass starts here wherever a stopped tween left the layers.
		_cloudsFront1.transform.localPosition = new Vector3(-2000,0,0);
		_cloudsFront2.transform.localPosition = new Vector3(-2500,0,0);
		_cloudsBack.transform.localPosition = new Vector3(-1200,0,0);
	}

	public override void	HandlePopupOpen() {
		base.HandlePopupOpen();

		gameObject.SetActive(true);

		_LeftToMiddle("_HandleCloudsOpenHalfWay");
	}

	public override void	HandlePopupClose() {
		_LeftToMiddle("_HandleCloudsCloseHalfWay");
	}
	
	/// <summary>
	/// Stops the layer tweens when the object is disabled. The null checks cover a disable that
	/// happens before SetInitialPosition has found the layers.
	/// </summary>
	private void OnDisable()
	{
		if(_cloudsFront1 != null)
		{
			iTween.Stop(_cloudsFront1);
		}
		
		if(_cloudsFront2 != null)
		{
			iTween.Stop(_cloudsFront2);
		}
		
		if(_cloudsBack != null)
		{
			iTween.Stop(_cloudsBack);
		}
	}
	
	/// <summary>
	/// Restarts all three layers from their left start points at z -100 and slides them to x 0
	/// together. Only the first front layer carries the callback, which iTween invokes by name on
	/// this object when that tween ends.
	/// </summary>
	private void _LeftToMiddle(string onComplete = null)
	{
		_cloudsFront1.transform.localPosition = new Vector3(-2000,0,-100);
		
		Hashtable tweenSettings = new Hashtable();
		tweenSettings.Add("x",0);
		tweenSettings.Add("time",_openTime);
		tweenSettings.Add("ignoretimescale",false);
		tweenSettings.Add("easetype",iTween.EaseType.linear);
		tweenSettings.Add("islocal",true);
		if(onComplete != null)
		{
			tweenSettings.Add("oncomplete",onComplete);
			tweenSettings.Add("oncompletetarget",gameObject);
		}
		iTween.MoveTo(_cloudsFront1,tweenSettings);
		
		_cloudsFront2.transform.localPosition = new Vector3(-2500,0,-100);
		tweenSettings = new Hashtable();
		tweenSettings.Add("x",0);
		tweenSettings.Add("time",_openTime);
		tweenSettings.Add("ignoretimescale",false);
		tweenSettings.Add("easetype",iTween.EaseType.linear);
		tweenSettings.Add("islocal",true);
		iTween.MoveTo(_cloudsFront2,tweenSettings);
		
		_cloudsBack.transform.localPosition = new Vector3(-1200,0,-100);
		tweenSettings = new Hashtable();
		tweenSettings.Add("x",0);
		tweenSettings.Add("time",_openTime);
		tweenSettings.Add("ignoretimescale",false);
		tweenSettings.Add("easetype",iTween.EaseType.linear);
		tweenSettings.Add("islocal",true);
		iTween.MoveTo(_cloudsBack,tweenSettings);
	}
	
	/// <summary>
	/// Moves the layers on to mirrored right-hand x values and keeps their current z. Again, only
	/// the first front layer reports completion.
	/// </summary>
	private void _MiddleToRight(string onComplete = null)
	{
		Hashtable tweenSettings = new Hashtable();
		tweenSettings.Add("x",2000);
		tweenSettings.Add("time",_openTime);
		tweenSettings.Add("easetype",iTween.EaseType.linear);
		tweenSettings.Add("ignoretimescale",false);
		tweenSettings.Add("islocal",true);
		if(onComplete != null)
		{
			tweenSettings.Add("oncompletetarget",gameObject);
			tweenSettings.Add("oncomplete",onComplete);
		}
		iTween.MoveTo(_cloudsFront1,tweenSettings);
		
		tweenSettings = new Hashtable();
		tweenSettings.Add("x",2500);
		tweenSettings.Add("time",_openTime);
		tweenSettings.Add("easetype",iTween.EaseType.linear);
		tweenSettings.Add("ignoretimescale",false);
		tweenSettings.Add("islocal",true);
		iTween.MoveTo(_cloudsFront2,tweenSettings);
		
		tweenSettings = new Hashtable();
		tweenSettings.Add("x",1200);
		tweenSettings.Add("time",_openTime);
		tweenSettings.Add("ignoretimescale",false);
		tweenSettings.Add("easetype",iTween.EaseType.linear);
		tweenSettings.Add("islocal",true);
		iTween.MoveTo(_cloudsBack,tweenSettings);
	}
	
	private void _HandleCloudsOpenHalfWay()
	{
		// Runs while the clouds sit at x 0 covering the screen, so the Modal switch happens out of
		// sight.
		_modal.SetActive(true);
		_MiddleToRight();
	}
	
	private void _HandleCloudsCloseHalfWay()
	{
		_modal.SetActive(false);
		_MiddleToRight("_HandlePopupClosed");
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
