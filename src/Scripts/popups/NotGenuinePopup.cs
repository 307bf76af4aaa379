/*
 * A popup whose single start button just closes it. Unlike BasePopup it sits at y 0 from the
 * start. It opens by calling _HandleCurtainClosed directly, so no curtain plays and the background
 * is built at once. Closing still uses BasePopup's curtain path.
 */
using UnityEngine;

public class NotGenuinePopup : BasePopup
{
	private UIButton _buttonStart;
	private UIDelegateButton _buttonStartDelegate;

	protected override void _Init()
	{
		_buttonStart = ZentaVel.FindChildByName(gameObject, "StartButton").GetComponent<UIButton>();

		// The delegate component is added at runtime on top of the UIButton, and _Cleanup detaches
		// the handler from it.
		_buttonStartDelegate = _buttonStart.gameObject.AddComponent<UIDelegateButton>();
		_buttonStartDelegate.Press += _HandleStartPressed;
	}

	public override void	SetInitialPosition(float zPosIn) {
		_zPos = zPosIn;
		base.SetInitialPosition(_zPos);

		gameObject.transform.position = new Vector3(0, 0, _zPos);
	}
	
	protected override void _Cleanup()
	{
		base._Cleanup();

		_buttonStartDelegate.Press -= _HandleStartPressed;
	}

	public override void	HandlePopupOpen() {
		_HandleCurtainClosed(null);
	}
	
	protected override void _CreateBackground()
	{
		string resourceName = (Singleton<VarManager>.Instance.GetVar<bool>("HIGH_QUALITY")) ? "POPUP_BACKGROUND_CLOUDS" : "POPUP_BACKGROUND_CLOUDS_LOW_QUALITY";
		GameObject BackgroundClouds = NGUITools.AddChild(gameObject, Singleton<ResourceManager>.Instance.GetByName(resourceName));

		Vector3 localPosition = BackgroundClouds.transform.localPosition;
		localPosition.z = 10;
		BackgroundClouds.transform.localPosition = localPosition;
	}

	private void _HandleStartPressed(UIDelegateButton button, object data)
	{
		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}
}
