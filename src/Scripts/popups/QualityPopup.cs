/*
 * Lets the player pick a graphics quality. The Low and High buttons store false or true in
 * HIGH_QUALITY, then close the popup. It sits at y 0 and opens straight through
 * _HandleCurtainClosed without a curtain. Closing uses BasePopup's curtain path.
 */
using UnityEngine;

public class QualityPopup : BasePopup
{
	private UIButton _buttonLow;
	private UIButton _buttonHigh;

	private UIDelegateButton _buttonLowDelegate;
	private UIDelegateButton _buttonHighDelegate;

	protected override void _Init()
	{
		_buttonLow = ZentaVel.FindChildByName(gameObject, "LowButton").GetComponent<UIButton>();

		// Delegate components are added at runtime to carry the press callbacks, and _Cleanup
		// removes both handlers.
		_buttonLowDelegate = _buttonLow.gameObject.AddComponent<UIDelegateButton>();
		_buttonLowDelegate.Press += _HandleLowPressed;

		_buttonHigh = ZentaVel.FindChildByName(gameObject, "HighButton").GetComponent<UIButton>();

		_buttonHighDelegate = _buttonHigh.gameObject.AddComponent<UIDelegateButton>();
		_buttonHighDelegate.Press += _HandleHighPressed;
	}

	public override void	SetInitialPosition(float zPosIn) {
		_zPos = zPosIn;
		base.SetInitialPosition(_zPos);
		
		gameObject.transform.position = new Vector3(0, 0, _zPos);
	}
	
	protected override void _Cleanup()
	{
		base._Cleanup();

		_buttonLowDelegate.Press -= _HandleLowPressed;
		_buttonHighDelegate.Press -= _HandleHighPressed;
	}

	public override void	HandlePopupOpen() {
		_HandleCurtainClosed(null);
	}

	protected override void _CreateBackground()
	{
		// HIGH_QUALITY is read when the popup opens, so this background reflects the setting from
		// before the choice. The new choice affects only backgrounds built later.
		string resourceName = (Singleton<VarManager>.Instance.GetVar<bool>("HIGH_QUALITY")) ? "POPUP_BACKGROUND_CLOUDS" : "POPUP_BACKGROUND_CLOUDS_LOW_QUALITY";
		GameObject BackgroundClouds = NGUITools.AddChild(gameObject, Singleton<ResourceManager>.Instance.GetByName(resourceName));

		Vector3 localPosition = BackgroundClouds.transform.localPosition;
		localPosition.z = 10;
		BackgroundClouds.transform.localPosition = localPosition;
	}

	private void _HandleLowPressed(UIDelegateButton button, object data)
	{
		Singleton<VarManager>.Instance.SetVar<bool>("HIGH_QUALITY",false);
		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}

	private void _HandleHighPressed(UIDelegateButton button, object data)
	{
		Singleton<VarManager>.Instance.SetVar<bool>("HIGH_QUALITY",true);
		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}
}
