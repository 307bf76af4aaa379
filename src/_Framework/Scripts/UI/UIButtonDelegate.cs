/*
 * Relays the OnClick message as an OnClickEvent carrying a CLICK GuiEvent.
 */
using UnityEngine;

public class UIButtonDelegate : MonoBehaviour {
	public event DelegateEventHandler OnClickEvent;
	public bool includeChildren = false;

	private void OnClick() {
		if(this.OnClickEvent != null) {
			this.OnClickEvent(new GuiEvent(GuiEvent.CLICK, this));
		}
	}
}
