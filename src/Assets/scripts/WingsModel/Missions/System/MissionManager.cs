/*
 * Keeps one MissionSet per world name and exposes the selected world's three active missions. The
 * RegisterMission overloads all end in RegisterMission(Mission, string), which creates a world's
 * set on first use. Init runs after registration: it initialises each set, warns when a world's
 * level value total and mission value total differ, subscribes to SelectedWorld changes and
 * activates the selected world's set. The active slots are stored as mission ids in the
 * ActiveMission1 to ActiveMission3 variables and are resolved by searching all sets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WB.Missions
{
	public class MissionManager : Singleton<MissionManager>
	{
		private Dictionary<string, MissionSet> _missionsPerWorld = new Dictionary<string, MissionSet>();
		/// <summary>
		/// While true, SelectedWorld changes leave the active set as it is. Reset clears the flag
		/// and reapplies the current selection.
		/// </summary>
		public bool ignoreWorldChange;

		private void Start()
		{
			// Keeps the manager and its registered sets across scene loads.
			DontDestroyOnLoad(transform.gameObject);
		}

		public void Init()
		{
			Singleton<EventManager>.Instance.AddEventListener("SelectedWorld", _HandleWorldChange);

			foreach (string worldName in _missionsPerWorld.Keys)
			{
				World world = Singleton<WorldManager>.Instance.GetWorldByName(worldName);
				MissionSet missionSetForWorld = _missionsPerWorld[worldName];

				missionSetForWorld.Init();
				
				// A mismatch is only logged, and initialisation continues.
				if(world.totalLevelValue != missionSetForWorld.totalMissionValue)
				{
					Debug.LogWarning("WARNING: Total mission star and level star amount do not match for world:" + worldName + " " + world.totalLevelValue + " " + missionSetForWorld.totalMissionValue);
				}
			}
			_HandleWorldChange(null);
		}

		public void Reset()
		{
			ignoreWorldChange = false;
			_SetActiveMissions();
		}

		/// <summary>
		/// Deactivates every set first, so only the selected world's set remains active. It then
		/// activates that set and copies its missions into the three slots. A world with no
		/// registered set empties all three slots.
		/// </summary>
		private void _SetActiveMissions()
		{
			string worldName = Singleton<VarManager>.instance.GetVar<string>("SelectedWorld");

			// Set all worlds to be not active
			foreach (MissionSet missionSet in _missionsPerWorld.Values)
			{
				missionSet.DeActivate();
			}

			// Activate the sset
			if (_missionsPerWorld.ContainsKey(worldName))
			{
				MissionSet newMissionSet = _missionsPerWorld[worldName];
				newMissionSet.Activate();
				_UpdateActiveMisisons();
			}
			else
			{
				mission1 = null;
				mission2 = null;
				mission3 = null;
			}
		}

		private void _HandleWorldChange(BaseEvent evt)
		{
			if (!ignoreWorldChange)
			{
				_SetActiveMissions();
			}
		}

		private void _UpdateActiveMisisons()
		{
			string worldName = Singleton<VarManager>.instance.GetVar<string>("SelectedWorld");
			if (_missionsPerWorld.ContainsKey(worldName))
			{
				MissionSet newMissionSet = _missionsPerWorld[worldName];
				// Compares with the mission currently resolved from each slot variable and writes
				// only when they differ.
				if (mission1 != newMissionSet.mission1)
				{
					mission1 = newMissionSet.mission1;
				}
				if (mission2 != newMissionSet.mission2)
				{
					mission2 = newMissionSet.mission2;
				}
				if (mission3 != newMissionSet.mission3)
				{
					mission3 = newMissionSet.mission3;
				}
			}
		}

		/// <summary>
		/// Shorthand that uses the mission name as its language key, a value of 1 and a requirement
		/// of all targets.
		/// </summary>
		public void RegisterMission(string missionName, string worldName, MissionTarget[] missionTargets, bool isMasterMission, LogicalOperator logicalOperatorIn = LogicalOperator.AND)
		{
			RegisterMission(missionName, missionName, worldName, missionTargets, isMasterMission, logicalOperatorIn);
		}

		public void RegisterMission(string missionName, string missionLanguageName, string worldName, MissionTarget[] missionTargets, bool isMasterMission, LogicalOperator logicalOperatorIn = LogicalOperator.AND)
		{
			RegisterMission(missionName, missionLanguageName, worldName, missionTargets, 1, 0, isMasterMission, logicalOperatorIn);
		}

		/// <summary>
		/// Uses the mission name as the language key and passes the value, minimum, master flag and
		/// operator on to the full overload.
		/// </summary>
		public void RegisterMission(string missionName, string worldName, MissionTarget[] missionTargets, int missionValue = 1, int minCompletedTargets = 0, bool isMasterMission = false, LogicalOperator logicalOperatorIn = LogicalOperator.AND, bool showIfOpportunityMissionsAreEnabled = false, int treasureChestReward = 0)
		{
			RegisterMission(missionName, missionName, worldName, missionTargets, missionValue, minCompletedTargets, isMasterMission, logicalOperatorIn);
		}

		public void RegisterMission(string missionName, string missionLanguageName, string worldName, MissionTarget[] missionTargets, int missionValue = 1, int minCompletedTargets = 0, bool isMasterMission = false, LogicalOperator logicalOperatorIn = LogicalOperator.AND, bool showIfOpportunityMissionsAreEnabled = false, int treasureChestReward = 0)
		{
			Mission mission = new Mission(missionName, missionLanguageName, missionValue, isMasterMission, logicalOperatorIn);

			foreach (MissionTarget missionTarget in missionTargets)
			{
				mission.AddMissionTarget(missionTarget);
			}

			// Zero or below means every target is required; for example, three targets with 0 give
			// a minimum of 3.
			if (minCompletedTargets <= 0)
			{
				minCompletedTargets = missionTargets.Length;
			}
			mission.minCompletedTargets = minCompletedTargets;

			RegisterMission(mission, worldName);
		}

		public void RegisterMission(Mission mission, string worldName)
		{
			// Register a world mission set
			if (!_missionsPerWorld.ContainsKey(worldName))
			{
				_missionsPerWorld[worldName] = new MissionSet(worldName);
			}

			// The stamped world name is what ForceFinishMission and FinishMission use to find the
			// mission's set.
			mission.worldName = worldName;
			_missionsPerWorld[worldName].RegisterMission(mission);
		}

		public void ForceFinishMission(Mission mission)
		{
			// The dictionary indexer throws KeyNotFoundException when the mission's world has no
			// set.
			MissionSet missionSet = _missionsPerWorld[mission.worldName];
			missionSet.ForceFinishMission(mission);
		}

		public Mission FinishMission(Mission mission)
		{
			MissionSet missionSet = _missionsPerWorld[mission.worldName];
			Mission nextMission = missionSet.FinishMission(mission);
			// The slots are refreshed afterwards, since finishing can bring the set's next mission
			// forward.
			_UpdateActiveMisisons();
			return nextMission;
		}

		public bool hasMissionsToFinish
		{
			get
			{
				// Sums the pending missions of every world, not only the selected one.
				int missionsToFinish = 0;
				foreach (MissionSet missionSet in _missionsPerWorld.Values)
				{
					missionsToFinish += missionSet.GetMissionsToFinish().Count;
				}
				return missionsToFinish > 0;
			}
		}

		public List<Mission> GetMissionsToFinish(string worldName)
		{
			if (_missionsPerWorld.ContainsKey(worldName))
			{
				return _missionsPerWorld[worldName].GetMissionsToFinish();
			}
			else
			{
				// Unknown worlds get a new empty list, so callers never receive null.
				return new List<Mission>();
			}
		}

		public Mission mission1
		{
			get { return GetMissionByVarName("ActiveMission1"); }
			set { SetMissionByVarName("ActiveMission1", value); }
		}

		public Mission mission2
		{
			get { return GetMissionByVarName("ActiveMission2"); }
			set { SetMissionByVarName("ActiveMission2", value); }
		}

		public Mission mission3
		{
			get { return GetMissionByVarName("ActiveMission3"); }
			set { SetMissionByVarName("ActiveMission3", value); }
		}

		/// <summary>
		/// Returns the first match in dictionary enumeration order, or null when no set resolves
		/// the variable.
		/// </summary>
		public Mission GetMissionByVarName(string varName)
		{
			foreach (MissionSet missionSet in _missionsPerWorld.Values)
			{
				Mission mission = missionSet.GetMissionByVarName(varName);
				if (mission != null)
				{
					return mission;
				}
			}
			return null;
		}
		public void SetMissionByVarName(string varName, Mission mission)
		{
			if (mission != null)
			{
				// Stores the mission's id; a null mission writes an empty string, which clears the
				// slot.
				Singleton<VarManager>.Instance.SetVar<string>(varName, mission.id);
			}
			else
			{
				Singleton<VarManager>.Instance.SetVar<string>(varName, string.Empty);
			}	
		}

		public MissionSet GetMissionSetForWorld(string worldName)
		{
			if (_missionsPerWorld.ContainsKey(worldName))
			{
				return _missionsPerWorld[worldName];
			}
			else
			{
				return null;
			}
		}
	}
}
