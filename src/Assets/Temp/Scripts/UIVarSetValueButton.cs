/*
 * On click, writes valueToSet as a float into the variable chosen by varPicker through VarManager.
 */
using UnityEngine;

public class UIVarSetValueButton : MonoBehaviour
{
	public VarPicker varPicker;
	public float valueToSet;
	
	private void OnClick()
	{
		Singleton<VarManager>.Instance.SetVar<float>(varPicker.selected, valueToSet);
	}
}
