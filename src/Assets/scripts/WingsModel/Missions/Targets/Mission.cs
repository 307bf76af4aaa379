/*
 * Holds one mission's targets and its progress in VarManager. The constructor registers variables
 * keyed by the mission id: its level, its stars to show and a _StartedAtGame value; the first two
 * also get save events. While active, target events are turned into OnMissionCompleted and
 * OnMissionUpdated. Finish adds the mission value to the stars to show, and each StarShown call
 * moves one star into the world and global BricksEarned counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace WB.Missions
{
	/*
	 the mission data item is set as the datatItem for the missionRenderer, there is no need for a renderer for itself.
	 The renderer will listen and react to the MisionStatusHandler events dispatched by a mission, hgich triggers the change
	 from ACTIVE to COMPLETED state	
	*/

	public class Mission : DataItem
	{
		// Get an event when the mission is completed
		public delegate void MisionStatusHandler(Mission mission);
		public event MisionStatusHandler OnMissionCompleted;
		public event MisionStatusHandler OnMissionUpdated;

		/// <summary>
		/// Suffix appended to the mission id to name the variable that counts stars still waiting
		/// to be shown.
		/// </summary>
		public static string STARS_TO_SHOW = "STARS_TO_SHOW";
		string _missionID;
		string _missionLanguageName;
		int _missionValue;
		LogicalOperator _logicalOperator;
		int _minCompletedTargets;
		private bool _isMasterMission;
		private bool _wasCompletedEarlier = false;
		public int missionValueIndex; // Used by MissionCounter

		public string worldName;

		private ArrayList _missionTargets = new ArrayList();

		public Mission(string missionIDIn, string missionLanguageNameIn, int missionValueIn = 1, bool isMasterMissionIn = false, LogicalOperator logicalOperatorIn = LogicalOperator.AND) : base(missionIDIn)
		{
			_isMasterMission = isMasterMissionIn;
			_missionID = missionIDIn;
			_missionLanguageName = missionLanguageNameIn;
			_missionValue = missionValueIn;
			Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>(_missionID, 0));
			Singleton<SaveDataManager>.Instance.RegisterVar(_missionID);
			Singleton<SaveDataManager>.Instance.RegisterSaveEvent(_missionID);

			Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>(_missionID + STARS_TO_SHOW, 0));
			Singleton<SaveDataManager>.Instance.RegisterVar(_missionID + STARS_TO_SHOW);
			Singleton<SaveDataManager>.Instance.RegisterSaveEvent(_missionID + STARS_TO_SHOW);
			
			Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>(_missionID+"_StartedAtGame", -1));
			Singleton<SaveDataManager>.Instance.RegisterVar(_missionID+"_StartedAtGame");
			
			_logicalOperator = logicalOperatorIn;
		}

		public bool wasCompletedEarlier
		{
			get {
				return _wasCompletedEarlier;
			}
		}

		public void AddMissionTarget(MissionTarget missionTarget)
		{
			_missionTargets.Add(missionTarget);
			missionTarget.Init(this);
		}

		/// <summary>
		/// Queues the mission value as stars to show rather than raising the mission level; the
		/// level rises only in StarShown.
		/// </summary>
		public void Finish()
		{
			Singleton<VarManager>.Instance.AddToVar<int>(_missionID + STARS_TO_SHOW, _missionValue);
			foreach (MissionTarget target in _missionTargets)
			{
				target.Finish();
			}
		}

		/// <summary>
		/// Example: a value of 3 gives 3 stars to show. Three calls bring it to 0 and add 3 to both
		/// BricksEarned counts, and only the third call raises the mission level by 1.
		/// </summary>
		public void StarShown()
		{
			Singleton<VarManager>.Instance.AddToVar<int>(_missionID + STARS_TO_SHOW, -1);
			Singleton<VarManager>.Instance.AddToVar<int>(worldName + "BricksEarned", 1);
			Singleton<VarManager>.Instance.AddToVar<int>("BricksEarned", 1);
			if(starsToShow == 0)
			{
				Singleton<VarManager>.Instance.AddToVar<int>(_missionID, 1);
			}
		}

		/// <summary>
		/// Each target starts from the mission's saved level. Activation also clears
		/// wasCompletedEarlier.
		/// </summary>
		public void Activate()
		{
			foreach(MissionTarget missionTarget in _missionTargets)
			{
				missionTarget.OnTargetCompleted += _HandleTargetCompleted;
				missionTarget.OnTargetFailed += _HandleTargetFailed;
				missionTarget.OnTargetUpdated += _HandleTargetUpdated;
				missionTarget.Activate(Singleton<VarManager>.Instance.GetVar<int>(this.id));
			}
			_wasCompletedEarlier = false;
		}
		
		public void DeActivate()
		{
			foreach(MissionTarget missionTarget in _missionTargets)
			{
				missionTarget.OnTargetCompleted -= _HandleTargetCompleted;
				missionTarget.OnTargetFailed -= _HandleTargetFailed;
				missionTarget.OnTargetUpdated -= _HandleTargetUpdated;
				missionTarget.DeActivate();
			}	
		}

		private void _HandleTargetCompleted(MissionTarget missionTarget)
		{
			// Fires only when the overall condition from isCompleted holds, not on every completed
			// target.
			if (isCompleted() == true)
			{
				OnMissionCompleted(this);
			}
		}

		private void _HandleTargetFailed(MissionTarget missionTarget)
		{
		}

		private void _HandleTargetUpdated(MissionTarget missionTarget)
		{
			if (OnMissionUpdated != null)
			{
				OnMissionUpdated(this);
			}
		}

		/// <summary>
		/// OR needs any one completed target, while AND needs at least _minCompletedTargets.
		/// Example: AND with 3 targets and a minimum of 2 is met by two completed targets. A true
		/// result sets wasCompletedEarlier, which stays set until the next Activate.
		/// </summary>
		public bool isCompleted()
		{
			int completedTargets = 0;
			foreach(MissionTarget missionTarget in _missionTargets)
			{
				if (missionTarget.isCompleted())
				{
					completedTargets++;
				}
			}
			
			if( (_logicalOperator == LogicalOperator.OR && completedTargets >= 1)
				|| (_logicalOperator == LogicalOperator.AND && completedTargets >= _minCompletedTargets) )
			{
				_wasCompletedEarlier = true;
				return true;
			}
			return false;
		}

		public bool isFinished()
		{
			// Finished once the mission's level variable reaches the global MissionLevel variable.
			return (Singleton<VarManager>.Instance.GetVar<int>(_missionID) >= Singleton<VarManager>.Instance.GetVar<int>("MissionLevel")) ? true : false;
		}

		/// <summary>
		/// The first target fills {TARGET} and later ones fill {TARGET2}, {TARGET3} and so on.
		/// Targets with replace text also fill their own placeholder. Negative values are shown as
		/// 0.
		/// </summary>
		public string GetName()
		{
			int i = 0;
			Dictionary<string, string> textArguments = new Dictionary<string, string>();
			foreach (MissionTarget mt in _missionTargets)
			{
				string targetName = "{TARGET}";
				if (i > 0)
				{
					targetName = "{TARGET" + (i + 1) + "}";
				}
				float targetValue = ((MissionTarget)_missionTargets[i]).GetTargetValue();
				
				// Edge cases for bad mission saves. Will only happen if player tries to edit the save file .. or will it happen when the device goes bad .. :/
				if(targetValue < 0)
				{
					targetValue = 0;
				}
				
				textArguments.Add(targetName, targetValue.ToString());

				if (mt.hasReplaceText)
				{
					int replaceValue = mt.GetReplaceValue();
				
					// Edge cases for bad mission saves. Will only happen if player tries to edit the save file .. or will it happen when the device goes bad .. :/
					if(replaceValue < 0)
					{
						replaceValue = 0;
					}
				
					textArguments.Add(mt.replaceText, replaceValue.ToString());
				}
				i++;
			}
			return Singleton<LanguageManager>.Instance.GetById(_missionLanguageName, textArguments);
		}

		public int missionValue
		{
			get { return _missionValue; }
		}

		public int minCompletedTargets
		{
			set { _minCompletedTargets = value; }
		}

		public int starsToShow
		{
			get { return Singleton<VarManager>.Instance.GetVar<int>(_missionID + STARS_TO_SHOW); }
		}

		public bool isFinishing
		{
			// True while between 1 and missionValue stars are pending, that is, after Finish and
			// before the last StarShown.
			get { return (starsToShow > 0 && starsToShow <= missionValue) ? true : false; }
		}

		public bool isMasterMission
		{
			get { return _isMasterMission; }
		}
	}
}
