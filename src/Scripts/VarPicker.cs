using UnityEngine;
using System;

/*
 * Var name picker. For use in dropdowns etc
 */

[Serializable]
public class VarPicker : ConstantPicker
{
	public VarPicker() : base()
	{
		// Set after base() so this label replaces any the base assigns.
		editorName = "Var Name";
	}
}
