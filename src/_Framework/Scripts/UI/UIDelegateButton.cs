/*
 * Forwards press and release to subscribers, passing itself and the object stored by SetData;
 * OnPress receives true on press and false on release.
 */
using UnityEngine;

public class UIDelegateButton : MonoBehaviour {
	public delegate void UIDelegateButtonEventHandler(UIDelegateButton uiDelegateButton, object data);
	
	private object _data;

	public event UIDelegateButtonEventHandler Press;
	public event UIDelegateButtonEventHandler Release;

	public UIDelegateButton() {
	}
	
	public void SetData(object data) {
		this._data = data;
	}

	private void OnPress(bool isPressed) {
		if(!isPressed) {
			if(this.Release != null) {
				this.Release(this, this._data);
			}
		}
		else if(this.Press != null) {
			this.Press(this, this._data);
		}
	}
}
