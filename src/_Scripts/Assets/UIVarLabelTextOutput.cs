/*
 * Shows a variable on each label by putting its value in place of every "%value%" in text; a null
 * text hides the labels through alpha 0.
 */
using UnityEngine;

public class UIVarLabelTextOutput : UIVarLabelOutput {
	public string text;

	protected override void _SetValue (float val)
	{
		foreach(UILabel l in _labels)
		{
			if (text != null)
			{
	            l.alpha = 1;
				string output = text.Replace("%value%", val.ToString());
				l.text = output;
			}
			else
			{
				l.alpha = 0;
			}
		}
	}
}
