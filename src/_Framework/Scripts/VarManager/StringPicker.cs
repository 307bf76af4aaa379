/*
 * Serializable holder for a selected string and the label an editor shows for it.
 */
using UnityEngine;

[System.Serializable]
public class StringPicker {
	public const string NONE = "NONE";
	
	public string selected;
	
	[HideInInspector]
	public string editorName = "StringPicker";
	
	public StringPicker(string selectedIn = null) {
		this.selected = selectedIn;
	}
}
