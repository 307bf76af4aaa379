/*
 * Keeps registered staffs in a map by var name and in named groups, and applies the selected
 * staff's modifier. On each SelectedStaff event, the var of the staff in _oldStaff goes back to
 * its default and the new staff's var takes its value. Init looks the selection up in the map, so
 * staffs registered after it are applied only on the next change.
 */
using UnityEngine;
using System.Collections;

public class StaffManager : Singleton<StaffManager>
{
	private Hashtable _staffGroups = new Hashtable();
	private Hashtable _staffMap = new Hashtable();
	private Staff _oldStaff;
	
	private void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void Init()
	{
		// The check stops repeated Init calls from adding a second handler.
		if (!EventManager.Instance.HasEventListener("SelectedStaff", _HandleStaffChange))
			EventManager.Instance.AddEventListener("SelectedStaff", _HandleStaffChange);
		
		// A selected name that is not in the map counts as no staff, so the default staff name is
		// written before the handler applies it.
		if (selectedStaff == null)
			Singleton<VarManager>.Instance.SetVar<string>("SelectedStaff", StaffName.DEFAULT);
		
		_HandleStaffChange(null);
	}
	
	private void OnDestroy()
	{
		if (EventManager.exists)
			EventManager.Instance.RemoveEventListener("SelectedStaff", _HandleStaffChange);
	}
	
	public void RegisterStaff(Staff staff, string groupName)
	{
		_staffMap[staff.varName] = staff;
		
		if (!_staffGroups.ContainsKey(groupName))
			_staffGroups[groupName] = new ArrayList();
		
		(_staffGroups[groupName] as ArrayList).Add(staff);
	}
	
	public Hashtable staffGroups { get { return _staffGroups; } }
	
	public Staff selectedStaff
	{
		get { return _staffMap[Singleton<VarManager>.Instance.GetVar<string>("SelectedStaff")] as Staff; }
	}
	
	private void _HandleStaffChange(BaseEvent evt)
	{
		if (_oldStaff != null && !string.IsNullOrEmpty(_oldStaff.modifierVarName))
		{
			Singleton<VarManager>.Instance.SetVarGeneric(_oldStaff.modifierVarName, _oldStaff.defaultValue);
		}
		
		Staff staff = selectedStaff;
		
		if (staff != null && !string.IsNullOrEmpty(staff.modifierVarName))
		{
			Debug.Log("Staff: setting " + staff.modifierVarName + " to " + staff.modifierValue);
			Singleton<VarManager>.Instance.SetVarGeneric(staff.modifierVarName, staff.modifierValue);
		}
		
		_oldStaff = staff;
	}
}
