/*
 * Activates this GameObject when the variable equals 1 and deactivates it otherwise, reversed when
 * inverse is set.
 */
using UnityEngine;

public class UIVarVisibleToggle : UIVarOutput {
	
	public bool inverse;     
	
	protected override void _SetValue (float val)
	{
		bool visible = val==1;
		if(inverse)
			visible = !visible;
		
		gameObject.SetActive(visible);
	}
}
