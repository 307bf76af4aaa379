/*
 * Base for components that display a variable: Start subscribes to the event named after the
 * picked variable and applies its current value, and each event re-reads it through _val and
 * passes it to _SetValue. Subclasses override _SetValue to render, _GetVal to choose which
 * variable is read, and _Init/_Cleanup for extra subscriptions.
 */
using UnityEngine;

public class UIVarOutput : MonoBehaviour {
	public VarPicker varPicker = new VarPicker();
	/// <summary>
	/// Set by subclasses around their own writes so the resulting change events are skipped.
	/// </summary>
	protected bool _ignoreEvents;
	private void Start()
	{
		_Init();
	}
	private void OnDestroy()
	{
		_Cleanup();
	}
	
	protected virtual void _Init()
	{
		Singleton<EventManager>.Instance.AddEventListener(varPicker.selected, _HandleVarChanged);
		_SetValue(_val);
	}
	protected virtual void _Cleanup()
	{
		if(Singleton<EventManager>.exists)
			Singleton<EventManager>.Instance.RemoveEventListener(varPicker.selected, _HandleVarChanged);
	}
	
	protected void _HandleVarChanged(BaseEvent evt)
	{
		if(_ignoreEvents)
			return;
		
		_SetValue(_val);
	}
	
	protected virtual void _SetValue (float val)
	{
	}
	
	protected float _val
	{
		get {return _GetVal();}
	}
	
	protected virtual float _GetVal ()
	{
		// The stored value is converted to float, which is why subclasses test for 1 as true.
		return System.Convert.ToSingle(Singleton<VarManager>.Instance.GetVarGeneric(varPicker.selected));
	}
}
