/*
 * A shop item for a house, selected through the SelectedHouse variable. It can also name a second
 * variable, plus the values HouseManager writes into it when this house is selected or deselected,
 * and it carries a required level.
 */
using UnityEngine;

public class House : SelectableShopItem
{
	private string _selectionVarName;
	private object _selectedValue;
	private object _unselectedValue;
	
	private int _levelNeeded;
	
	/// <summary>
	/// If selectionVarNameIn is left empty, HouseManager writes no variable for this house on
	/// selection or deselection.
	/// </summary>
	public House(string houseName, int price, int levelNeededIn=0, string selectionVarNameIn="", object selectedValueIn=null, object unselectedValueIn=null, bool isInAppPurchaseItemIn = false) : base(houseName, price, "SelectedHouse", "HouseShopItem", isInAppPurchaseItemIn)
	{
        _levelNeeded = levelNeededIn;
		_selectionVarName = selectionVarNameIn;
		_selectedValue = selectedValueIn;
		_unselectedValue = unselectedValueIn;
	}
	
	public string selectionVarName { get { return _selectionVarName; } }
	public object selectedValue { get { return _selectedValue; } }
	public object unselectedValue { get { return _unselectedValue; } }
    public int levelNeeded { get { return _levelNeeded; } }
}
