/*
 * Writes a variable's value, wrapped in preFix and postFix, to every UILabel on this GameObject;
 * with showZero off, zero hides the labels through alpha 0 and leaves their text unchanged.
 */
using UnityEngine;

public class UIVarLabelOutput : UIVarOutput {
	
	public bool showZero = true;
	public string preFix = string.Empty;
	public string postFix = string.Empty;
	
	protected override void _Init()
	{
		// Gathered before base._Init, which renders the first value through _SetValue.
		_labels = gameObject.GetComponents<UILabel>();
		base._Init();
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
	
	protected UILabel[] _labels;
}
