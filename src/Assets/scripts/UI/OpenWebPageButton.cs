/*
 * At start, reads a URL from the variable named after the picked choice plus "Url". On click, it
 * shows that URL in a web view and dispatches WEBPAGE_OPENED with the same choice.
 */
using UnityEngine;

public class OpenWebPageButton : MonoBehaviour {
	
	public VarPicker varPicker = new VarPicker();
	
	protected string _url;
	
	protected void Start() {
		_GenerateUrl();
	}
	
	protected virtual void _GenerateUrl() {
		_url = Singleton<VarManager>.Instance.GetVarString(varPicker.selected + "Url");
	}
	
	protected virtual void OnClick() {
		EtceteraAndroid.showWebView(_url);
		Singleton<EventManager>.Instance.DispatchEvent(new MenuEvent(MenuEvent.WEBPAGE_OPENED, varPicker.selected));
	}
}
