/*
 * Shows or hides this GameObject from a per-world variable, read from the selected world's name
 * followed by the picked variable name. Besides the base listener, it listens for world selection
 * and for the prefixed variable of every world, re-evaluating on each. inverse flips the result.
 */
using System;
using UnityEngine;

public class UIVarInWorldVisibleToggle : UIVarOutput {
	
	public bool inverse;
	
	protected override void _Init ()
	{
		base._Init ();
		Singleton<EventManager>.Instance.AddEventListener("SelectedWorld", _HandleWorldChange);
		foreach(string name in Singleton<WorldManager>.Instance.worldNames)
		{
			// One listener per world name, so a change to any world's copy of the variable
			// re-reads the selected world's value.
			Singleton<EventManager>.Instance.AddEventListener(name + varPicker.selected, _HandleVarChanged);
		}
	}
	
	protected override void _Cleanup ()
	{
		base._Cleanup ();
		if(!Singleton<EventManager>.exists)
			return;
		
		Singleton<EventManager>.Instance.RemoveEventListener("SelectedWorld", _HandleWorldChange);
		
		// World names can only be listed through WorldManager, so the per-world listeners are
		// removed only while it exists.
		if(!Singleton<WorldManager>.exists)
			return;
		
		foreach(string name in Singleton<WorldManager>.Instance.worldNames)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(name + varPicker.selected, _HandleVarChanged);
		}
	}
	private void _HandleWorldChange(BaseEvent evt)
	{
		_SetValue(_val);
	}
	
	protected override void _SetValue (float val)
	{
		bool visible = val==1;
		if(inverse)
			visible = !visible;
		
		gameObject.SetActive(visible);
	}
	
	protected override float _GetVal ()
	{
		// E.g. selected world "W2" and picker "Score" reads the variable "W2Score".
		return System.Convert.ToSingle(Singleton<VarManager>.Instance.GetVarGeneric(Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld") + varPicker.selected));
	}
}
