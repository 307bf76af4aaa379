/*
 * String picker labelled "Event Name" in the editor, for choosing an event type.
 */
using UnityEngine;

[System.Serializable]
public class EventPicker : ConstantPicker {
	public EventPicker() : base() {
		this.editorName = "Event Name";
	}
}
