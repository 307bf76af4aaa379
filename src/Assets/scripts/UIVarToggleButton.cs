/*
 * Keeps a UIToggleButton and a variable in step both ways: a variable change selects or deselects
 * the button, and a button change writes 1 or 0 back to the variable.
 */
using UnityEngine;

public class UIVarToggleButton : UIVarOutput {
	
	protected override void _Init ()
	{
		// The button has to be found before base._Init, which pushes the current value into
		// _SetValue.
		_button = gameObject.GetComponent<UIToggleButton>();
		if(_button == null)
			Debug.Log("UIVarToggleButton needs a UIToggleButton component!");
		else
			_button.OnSelectedChange += handleButtonOnSelectedChange;

		base._Init ();
	}
	
	protected override void _Cleanup ()
	{
		base._Cleanup ();
		if(_button)
 		{
        	_button.OnSelectedChange -= handleButtonOnSelectedChange;
     	}
	}
	
	protected override void _SetValue (float val)
	{
		bool newSelectedVal = val==1;
		if(_button.selected != newSelectedVal)
			_button.selected = newSelectedVal;
	}
	
	void handleButtonOnSelectedChange(UIToggleButton e)
	{
		// Raising _ignoreEvents during the write makes the base handler drop a variable-changed
		// notification that arrives while writing, instead of setting the button again from its
		// own change.
		_ignoreEvents = true;
		Singleton<VarManager>.Instance.SetVarGeneric(varPicker.selected, e.selected ? 1 : 0);
		_ignoreEvents = false;
	}
 
	private UIToggleButton _button;
}
