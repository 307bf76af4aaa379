/*
 * Shop item whose icon follows the selected language. On each language change the previous icon is
 * destroyed and the resource "<language>_ICON" is added under IconContainer.
 */
using UnityEngine;

public class ShopItemLanguageRenderer : ShopItemRenderer {
	
	private GameObject _icon;
	
	protected override void _AddIcon() {
		//Icons are hard loaded from LanguageRenderer.
	}
	
	protected override void _HandleLanguageChanged(BaseEvent e = null) {
		base._HandleLanguageChanged(e);
		// Base SetData calls _HandleLanguageChanged, so the icon is also created on the first
		// SetData.
		_UpdateIcon();
	}
	
	private void _UpdateIcon() {
		if(_icon != null) {
			Destroy(_icon);
		}
		string resource = Singleton<VarManager>.Instance.GetVar<string>("SELECTED_LANGUAGE") + "_ICON";
		_icon = NGUITools.AddChild(ZentaVel.FindChildByName(gameObject, "IconContainer"), 
			Singleton<ResourceManager>.Instance.GetByName(resource));
	}
}
