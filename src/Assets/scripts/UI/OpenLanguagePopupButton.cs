/*
 * Asks the popup manager to open the "LanguageSelect" popup on click.
 */
using UnityEngine;

public class OpenLanguagePopupButton : MonoBehaviour {

	protected virtual void OnClick() {
		Singleton<PopupManager>.Instance.openPopup("LanguageSelect");
	}
}
