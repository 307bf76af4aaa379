/*
 * A string picker that also carries a hidden list of available values.
 */
using UnityEngine;

[System.Serializable]
public class ConstantPicker : StringPicker {
	[HideInInspector]
	public string[] availableValues = new string[0];

	public ConstantPicker() : base() {
		this.editorName = "ConstantPicker";
	}
}
