/*
 * Labels a per-world variable, read from the selected world's name plus the picked variable name,
 * with the same prefix, suffix and zero-hiding rules as the plain label output. Along with the
 * base subscription it listens for world selection and for each world's prefixed variable event,
 * so the labels refresh on a world switch or when any world's copy changes.
 */
using UnityEngine;

public class UIVarPerWorldLabelOutput : UIVarOutput {
		
	public bool showZero = true;
	public string preFix = string.Empty;
	public string postFix = string.Empty;
	
	protected override void _Init()
	{
		// Gathered before base._Init, which already shows the selected world's value through the
		// overridden _GetVal.
		_labels = gameObject.GetComponents<UILabel>();
		base._Init();
		Singleton<EventManager>.Instance.AddEventListener("SelectedWorld", _HandleWorldChange);
		foreach(string name in Singleton<WorldManager>.Instance.worldNames)
		{
			Singleton<EventManager>.Instance.AddEventListener(name + varPicker.selected, _HandleVarChanged);
		}
	}
	
	protected override void _Cleanup ()
	{
		base._Cleanup ();
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener("SelectedWorld", _HandleWorldChange);
		
			// World names come only from WorldManager, so the per-world listeners can be removed
			// only while it exists.
			if(Singleton<WorldManager>.exists)
			{
				foreach(string name in Singleton<WorldManager>.Instance.worldNames)
				{
					Singleton<EventManager>.Instance.RemoveEventListener(name + varPicker.selected, _HandleVarChanged);
				}
			}
		}
	}
	
	private void _HandleWorldChange(BaseEvent evt)
	{
		// _val re-reads through the overridden _GetVal, so the labels switch to the newly selected
		// world's value.
		_UpdateLabels(_val);
	}
	
	protected override void _SetValue (float val)
	{
		_UpdateLabels(val);
	}
	
	protected void _UpdateLabels (float val)
	{
		foreach(UILabel l in _labels)
		{
			if (!showZero && val == 0)
			{
				l.alpha = 0;
			}
			else
			{
	            l.alpha = 1;
				l.text = preFix + val + postFix;
			}
		}
	}
	
	protected override float _GetVal ()
	{
		return System.Convert.ToSingle(Singleton<VarManager>.Instance.GetVarGeneric(Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld") +varPicker.selected));
	}
	
	protected UILabel[] _labels;
}
