/*
 * Keeps a sibling UILabel showing the localized text for languageID, filling it in Start and again
 * whenever an event named after the selected-language variable is dispatched.
 */
using UnityEngine;

public class UILanguageLabel : MonoBehaviour {
	public string languageID;
	
	private UILabel _label;
	
	public UILanguageLabel() {
	}
	
	private void Start() {
		this._label = this.GetComponent<UILabel>();
		Singleton<EventManager>.Instance.AddEventListener(LanguageManager.SELECTED_LANGUAGE_VAR_NAME, this._HandleLanguageUpdated);
		// Called directly once so the label shows text before any language event arrives.
		this._HandleLanguageUpdated(null);
	}
	
	private void OnDestroy() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(LanguageManager.SELECTED_LANGUAGE_VAR_NAME, this._HandleLanguageUpdated);
		}
	}
	
	public void UpdateLabel() {
		this._UpdateLabel();
	}
	
	private void _HandleLanguageUpdated(BaseEvent e) {
		this._UpdateLabel();
	}
	
	private void _UpdateLabel() {
		if(this._label != null) {
			this._label.text = Singleton<LanguageManager>.Instance.GetById(this.languageID);
		}
	}

}
