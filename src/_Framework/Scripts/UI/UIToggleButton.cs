/*
 * A toggle whose click flips its serialized selected flag; every set of selected, even to the same
 * value, raises OnSelectedChange.
 */
using UnityEngine;

public class UIToggleButton : MonoBehaviour {
	public delegate void UIToggleButtonHandler(UIToggleButton button);
	public event UIToggleButtonHandler OnSelectedChange;

	[SerializeField] private bool _selected;

	public bool selected {
		get {
			return this._selected;
		}
		set {
			this._selected = value;
			if(this.OnSelectedChange != null) {
				this.OnSelectedChange(this);
			}
		}
	}

	private void OnClick() {
		this.selected = !this._selected;
	}
}
