using System;
using UnityEngine;

/*
 * Popup name picker (the values of PopupName). For use in dropdowns etc
 */

[Serializable]
public class PopupPicker : ConstantPicker
{
	public PopupPicker() : base()
	{
		editorName = "Popup Name";
		availableValues = PopupName.AVAILABLE_VALUES;
	}
}
