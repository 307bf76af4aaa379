/*
 * A singleton registry of houses that survives scene loads, keyed by each house's varName, which
 * keeps one side variable in step with the SelectedHouse var. Houses must be registered before
 * Init. Init subscribes to SelectedHouse changes, defaults the selection to BUNGALOW and applies
 * it. On each change, the previous house's variable is set to its unselected value and the new
 * house's variable to its selected value.
 */
using UnityEngine;
using System.Collections;

public class HouseManager : Singleton<HouseManager>
{
	private ArrayList _houses = new ArrayList();
	private Hashtable _houseMap = new Hashtable();
	
	private void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void Init()
	{
		// The guard stops repeated Init calls from subscribing the handler twice.
		if (!EventManager.Instance.HasEventListener("SelectedHouse", _HandleHouseNameChange))
			EventManager.Instance.AddEventListener("SelectedHouse", _HandleHouseNameChange);
		
		// An unset or unknown SelectedHouse name falls back to BUNGALOW, which must already be
		// registered.
		if (selectedHouse == null)
		{
			selectedHouse = (House)_houseMap["BUNGALOW"];
		}
		
		// Called directly so the current selection's variable is applied even when no change event
		// fires.
		_HandleHouseNameChange(null);
	}
	
	private void OnDestroy()
	{
		if (EventManager.exists)
			EventManager.Instance.RemoveEventListener("SelectedHouse", _HandleHouseNameChange);
	}
	
	public void RegisterHouse(House house)
	{
		_houses.Add(house);
		// A second house with the same varName replaces the first in the map, but both stay in the
		// list.
		_houseMap[house.varName] = house;
	}
	
	public ArrayList houses { get { return _houses; } }
	
	public House selectedHouse
	{
		get { return _houseMap[VarManager.Instance.GetVar<string>("SelectedHouse")] as House; }
		set { VarManager.Instance.SetVar<string>("SelectedHouse", value.varName); }
	}
	
	/// <summary>
	/// The house applied last, kept so the next change can restore its variable to the unselected
	/// value.
	/// </summary>
	House _oldHouse;
	private void _HandleHouseNameChange(BaseEvent evt)
	{
		if (_oldHouse != null && _oldHouse.selectionVarName != null && _oldHouse.selectionVarName != string.Empty)
		{
			// Deselection runs before selection, so when two houses share a variable the newly
			// selected house's value wins.
			VarManager.Instance.SetVarGeneric(_oldHouse.selectionVarName, _oldHouse.unselectedValue);
		}
		
		House selectedHouse = _houseMap[VarManager.Instance.GetVar<string>("SelectedHouse")] as House;
		
		if (selectedHouse != null && selectedHouse.selectionVarName != null && selectedHouse.selectionVarName != string.Empty)
		{
			Debug.Log("House: setting " + selectedHouse.selectionVarName + " to " + selectedHouse.selectedValue.ToString());
			VarManager.Instance.SetVarGeneric(selectedHouse.selectionVarName, selectedHouse.selectedValue);
		}
		
		_oldHouse = selectedHouse;
	}
	
}
