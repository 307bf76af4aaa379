/*
 * A two-button toggle for the HIGH_QUALITY var. Each press writes the var and refreshes both
 * buttons, so the button for the current setting is disabled and only the other one can be
 * pressed.
 */
using UnityEngine;

public class QualityShopItemRenderer : ShopItemRenderer {

	private UIButton _buttonLow;
	private UIButton _buttonHigh;
	private UIDelegateButton _buttonLowDelegate;
	private UIDelegateButton _buttonHighDelegate;
	
	protected override void _Init() {
		base._Init();
		
		_buttonLow = ZentaVel.FindChildByName(gameObject, "LowButton").GetComponent<UIButton>();
		_buttonLowDelegate = _buttonLow.gameObject.AddComponent <UIDelegateButton>();
		_buttonLowDelegate.Press += _HandleLowPressed;
		
		_buttonHigh = ZentaVel.FindChildByName(gameObject, "HighButton").GetComponent<UIButton>();
		_buttonHighDelegate = _buttonHigh.gameObject.AddComponent <UIDelegateButton>();
		_buttonHighDelegate.Press += _HandleHighPressed;
		
		// Syncs the buttons to the stored value at setup.
		_UpdateButtons();
	}
	
	protected override void _Cleanup() {
		base._Cleanup();
		
		_buttonLowDelegate.Press -= _HandleLowPressed;
		_buttonHighDelegate.Press -= _HandleHighPressed;
	}
	
	private void _HandleLowPressed(UIDelegateButton button, object data) {
		Singleton<VarManager>.Instance.SetVar<bool>("HIGH_QUALITY", false);
		_UpdateButtons();
	}
	
	private void _HandleHighPressed(UIDelegateButton button, object data) {
		Singleton<VarManager>.Instance.SetVar<bool>("HIGH_QUALITY", true);
		_UpdateButtons();
	}
	
	/// <summary>
	/// With HIGH_QUALITY true, Low is enabled and High disabled; with false it is the reverse, so
	/// the disabled button marks the active setting.
	/// </summary>
	private void _UpdateButtons() {
		bool quality = Singleton<VarManager>.Instance.GetVar<bool>("HIGH_QUALITY");
		_buttonLow.isEnabled = quality;
		_buttonHigh.isEnabled = !quality;
	}
	
}
