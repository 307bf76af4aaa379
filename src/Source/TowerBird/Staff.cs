/*
 * A shop staff that carries a var name and two values. StaffManager writes the modifier value to
 * that var while the staff is selected and restores the default value when it is deselected. Its
 * lock follows an Objective built from the given targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class Staff : SelectableShopItem
{
	private string _modifierVarName;
	private object _modifierValue;
	private object _defaultValue;
	private Objective _unlockObjective;
	
	// while selected, the var modifierVarName holds modifierValue; defaultValue otherwise
	public Staff(string idIn, int priceIn, string modifierVarNameIn, object modifierValueIn = null, object defaultValueIn = null, List<ObjectiveTarget> unlockTargetsIn = null) : base(idIn, priceIn, "SelectedStaff", "SelectableBuyShopItem")
	{
		_modifierVarName = modifierVarNameIn;
		_modifierValue = modifierValueIn;
		_defaultValue = defaultValueIn;
		
		if (unlockTargetsIn != null)
		{
			// The Objective is built only when targets are given, and it takes the staff's id;
			// with null targets the objective stays null and the staff is never locked.
			_unlockObjective = new Objective(idIn, true);
			foreach (ObjectiveTarget target in unlockTargetsIn)
				_unlockObjective.AddTarget(target);
		}
	}
	
	public string modifierVarName { get { return _modifierVarName; } }
	public object modifierValue { get { return _modifierValue; } }
	public object defaultValue { get { return _defaultValue; } }
	
	public override bool locked
	{
		get { return _unlockObjective != null && !_unlockObjective.isCompleted; }
	}
}
