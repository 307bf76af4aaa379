/*
 * Keeps a world's missions in registration order and fills three active slots from them; each slot
 * is a VarManager string variable holding a mission id. Missions are registered first, then Init
 * or Activate fill empty or finished slots with the first mission that is unfinished and not
 * already in a slot. Active missions report completion through OnMissionCompleted. Completed ones
 * go into a to-finish list and stay there until FinishMission removes them and refills only their
 * slot.
 */
using System.Collections.Generic;

public class MissionSet
{
	public int totalMissionValue { get { return _totalMissionValue; } }
	public List<Mission> missions { get { return _missions; } }

	private string _name;

	private int _totalMissionValue = 0;
	private Dictionary<string,Mission> _missionsById = new Dictionary<string,Mission>();
	private List<Mission> _missionsToFinish = new List<Mission>();
	private List<Mission> _missions = new List<Mission>();

	public MissionSet(string nameIn)
	{
		_name = nameIn;

		// The three slot variables are prefixed with the set name, so each set keeps its own
		// slots.
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>(_name + "ActiveMission1", string.Empty));
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>(_name + "ActiveMission2", string.Empty));
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>(_name + "ActiveMission3", string.Empty));
	}
	
	public void Init()
	{
		_UpdateActiveMissions();
	}
	
	public void Activate()
	{
		// Deactivating everything first drops any OnMissionCompleted subscriptions from an earlier
		// activation, so reactivating does not double them.
		foreach (Mission mission in _missions)
		{
			_DeActivateMission(mission);
		}

		_UpdateActiveMissions();

		_ActivateMission(mission1);
		_ActivateMission(mission2);
		_ActivateMission(mission3);
	}
	
	public void DeActivate()
	{
		foreach (Mission mission in _missions)
		{
			_DeActivateMission(mission);
		}
	}
		
	private void _UpdateActiveMissions()
	{
		// A slot is refilled only when it is empty or holds a finished mission; a mission still
		// running keeps its slot.
		if (mission1 == null || mission1.isFinished())
		{
			mission1 = _GetNewMission();
		}

		if (mission2 == null || mission2.isFinished())
		{
			mission2 = _GetNewMission();
		}
		
		if (mission3 == null || mission3.isFinished())
		{
			mission3 = _GetNewMission();
		}
	}

	/// <summary>
	/// Adit mission to List
	/// </summary>
	/// <param name="mission">Mission</param>
	public void RegisterMission(Mission mission)
	{
		// missionValueIndex is the running TotalMissionValue before this mission is added: values
		// 3 then 5 give indices 0 and 3 and a total of 8.
		mission.missionValueIndex = Singleton<VarManager>.Instance.GetVar<int>("TotalMissionValue");

		Singleton<VarManager>.Instance.AddToVar<int>("TotalMissionValue", mission.missionValue);

		_totalMissionValue += mission.missionValue;

		_missions.Add(mission);
		_missionsById[mission.id] = mission;
	}

	/// <summary>
	///  Gets new mission and dispatch a mission start event
	/// </summary>
	/// <returns>The new mission.</returns>
	private Mission _GetNewMission()
	{
		// Scans in registration order, so the first-registered missions are handed out first;
		// returns null and dispatches nothing when every mission is finished or already in a slot.
		for(int m = 0; m < _missions.Count; m++)
		{
			Mission mission = _missions[m];

			if (!mission.isFinished() && 
			    mission != mission1 && 
			    mission != mission2 && 
			    mission != mission3)
			{
				Singleton<EventManager>.Instance.DispatchEvent(new MissionEvent(MissionEvent.STARTED, mission));
				return mission;
			}
		}
		return null;
	}

	/// <summary>
	/// Register event listener for activation of missions
	/// </summary>
	/// <param name="mission">Mission.</param>
	private void _ActivateMission(Mission mission)
	{
		if (mission != null)
		{
			if (mission.starsToShow > 0) // Mission is completed earlier and needs to be finished
			{
				_missionsToFinish.Add(mission);
			}
			else
			{
				// The game count at activation is stored under the mission id, converted from the
				// float GamesPlayed_Total variable.
				Singleton<VarManager>.Instance.SetVar<int>(mission.id + "_StartedAtGame", System.Convert.ToInt32(Singleton<VarManager>.Instance.GetVar<float>(_name + "GamesPlayed_Total")));	
				
				mission.Activate();
				mission.OnMissionCompleted += _HandleMissionCompleted;
			}
		}
	}

	/// <summary>
	/// Remove event listener for mission
	/// </summary>
	/// <param name="mission">Mission.</param>
	private void _DeActivateMission(Mission mission)
	{
		if (mission != null)
		{
			mission.DeActivate();
			mission.OnMissionCompleted -= _HandleMissionCompleted;
		}
	}
	/// <summary>
	/// Normal completion and ForceFinishMission both come through here: the mission is added to the
	/// to-finish list, then torn down and announced.
	/// </summary>
	private void _HandleMissionCompleted(Mission mission)
	{
		_missionsToFinish.Add(mission);

		_CompleteMission(mission);
	}

	/// <summary>
	/// Event mission complete
	/// </summary>
	/// <param name="mission">Mission.</param>
	private void _CompleteMission(Mission mission)
	{
		Singleton<EventManager>.Instance.DispatchEvent(new MissionEvent(MissionEvent.ANALYTICS_COMPLETED, mission));

		// Unsubscribing here keeps a completed mission from reporting again before its slot is
		// refilled.
		mission.DeActivate();
		mission.OnMissionCompleted -= _HandleMissionCompleted;
		mission.Finish();

		Singleton<EventManager>.Instance.DispatchEvent(new MissionEvent(MissionEvent.COMPLETED, mission));
	}

	/// <summary>
	/// Forces a finish mission with given Mission
	/// </summary>
	/// <param name="mission">Mission.</param>
	public void ForceFinishMission(Mission mission)
	{
		_HandleMissionCompleted(mission);
	}

	/// <summary>
	/// Finishes the mission in the list and generates a new one.
	/// </summary>
	/// <returns>The mission.</returns>
	/// <param name="mission">Mission.</param>
	public Mission FinishMission(Mission mission)
	{
		// Only the slot that held the mission is refilled; a mission that is in no slot is just
		// removed from the list, and null is returned.
		_missionsToFinish.Remove(mission);

		Mission newMission = null;
		if (mission == mission1)
		{
			newMission = _SetNewMission1();
		}
		else if (mission == mission2)
		{
			newMission = _SetNewMission2();
		}
		else if (mission == mission3)
		{
			newMission = _SetNewMission3();
		}
		return newMission;
	}

	private Mission _SetNewMission1()
	{
		Mission newMission = _GetNewMission();
		_ActivateMission(newMission);
		mission1 = newMission;

		return newMission;
	}
	
	private Mission _SetNewMission2()
	{
		Mission newMission = _GetNewMission();
		_ActivateMission(newMission);
		mission2 = newMission;
		
		return newMission;
	}
	
	private Mission _SetNewMission3()
	{
		Mission newMission = _GetNewMission();
		_ActivateMission(newMission);
		mission3 = newMission;
		
		return newMission;
	}


	public bool hasMissionsToFinish { get { return _missionsToFinish.Count > 0; } }
	public List<Mission> GetMissionsToFinish()
	{
		return _missionsToFinish;
	}

	public Mission mission1
	{
		get
		{
			return GetMissionByVarName(_name + "ActiveMission1");
		}
		set
		{
			SetMissionByVarName(_name + "ActiveMission1", value);
		}
	}

	public Mission mission2
	{
		get
		{
			return GetMissionByVarName(_name + "ActiveMission2");
		}		
		set
		{
			SetMissionByVarName(_name + "ActiveMission2", value);
		}
	}

	public Mission mission3
	{
		get
		{
			return GetMissionByVarName(_name + "ActiveMission3");
		}		
		set
		{
			SetMissionByVarName(_name + "ActiveMission3", value);
		}
	}

	public Mission GetMissionByVarName(string varName)
	{
		string missionId = Singleton<VarManager>.Instance.GetVar<string>(varName);
		// An id not registered in this set yields null.
		if (missionId != null && _missionsById.ContainsKey(missionId))
		{
			return _missionsById[missionId];
		}
		else
		{
			return null;
		}
	}

	public void SetMissionByVarName(string varName, Mission mission)
	{
		// Passing null clears the slot by storing an empty string.
		if (mission != null)
		{
			Singleton<VarManager>.Instance.SetVar<string>(varName, mission.id);
		}
		else
		{
			Singleton<VarManager>.Instance.SetVar<string>(varName, string.Empty);
		}
	}
}
