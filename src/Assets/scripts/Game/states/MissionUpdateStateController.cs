/*
 * Plays out finished missions one at a time before returning to the world menu. Enable gathers the
 * missions to finish for the selected world and hooks every mission renderer in the current world
 * list. Coming from BASK, the chain starts when the curtain opens; otherwise it starts when the
 * list container's "Show" movement completes. Each step waits one second and finishes the next
 * mission on its renderer, and that renderer's report starts the following step. An empty list, or
 * a completed final level, switches to MAIN.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State change controller for the Mission Update state
/// Contains logic for animating mission renderers one by one, before finishing them
/// </summary>
public class MissionUpdateStateController : BaseStateController {
	#region FIELDS
	private WorldItemListContainer _worldItemListContainer;
	private StateChangeMovement _listContainerMovementShow;
	private MissionRenderer[] _missionRenderers;
	/// <summary>
	/// Queue consumed from the front by _FinishMission.
	/// </summary>
	private List<Mission> _missionsToFinish;
	#endregion
	
	#region METHODS
	protected override void _Init() {
		base._Init();
		_worldItemListContainer = Singleton<WorldSelectManager>.Instance.worldItemListContainer;
	}
	
	public override void Enable(string prevStateName, object data = null) {
		base.Enable(prevStateName, data);
		
		Singleton<AudioManager>.Instance.PlayMusic("MUSIC_MENU");
		
		_missionsToFinish = Singleton<MissionManager>.Instance.GetMissionsToFinish(Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld"));
		
		_UpdateMissionRenderers();
		
		if(prevStateName == "BASK") {
			// Wait for curtain to close which probably means everything is ready to continue
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.CURTAIN_OPENED, _HandleCurtainOpened);
		} else {
			// The lazy way, get the movement while starting from main state, as it has the same name
			// If I am going off the line from main menu state, then I have show them only after they are in
			
			StateChangeMovement[] s = _worldItemListContainer.GetComponents<StateChangeMovement>();
			// If more than one movement is labelled "Show", the last one found is kept.
			foreach(StateChangeMovement stateMovement in s) {
				// Ok this is the main thing
				if(stateMovement.label == "Show") {
					_listContainerMovementShow = stateMovement;
				}
			}
			
			if(_listContainerMovementShow != null) {
				_listContainerMovementShow.movementComplete += _HandleListContainerShown;
			}
		}
		
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.LEVEL_UP_COMPLETED, _HandleWorldLevelUpComplete);
	}
	
	public override void Disable(string prevStateName) {
		_CleanUpMissionRenderers();
		// The field outlives the visit, so the subscription is dropped here to keep a later Show
		// movement from starting a chain.
		if(_listContainerMovementShow != null) {
			_listContainerMovementShow.movementComplete -= _HandleListContainerShown;
		}
		
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CURTAIN_OPENED, _HandleCurtainOpened);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.LEVEL_UP_COMPLETED, _HandleWorldLevelUpComplete);
		}
		
	}
	
	private void _UpdateMissionRenderers() {
		if(_missionRenderers != null) {
			// Old subscriptions are removed first so that one report never triggers two steps.
			_CleanUpMissionRenderers();
		}
		
		_missionRenderers = _worldItemListContainer.currentWorldItemList.missionRenderers;
		if(_missionRenderers != null) {
			foreach(MissionRenderer missionRenderer in _missionRenderers) {
				missionRenderer.OnMissionAnimatedIn += _HandleAnimatedIn;
				// Both reports go to one handler, so a renderer with no replacement mission still
				// moves the chain on.
				missionRenderer.OnNoNewMissionAvailable += _HandleAnimatedIn;
			}
		}
	}
	
	private void _CleanUpMissionRenderers() {
		if(_missionRenderers != null) {
			foreach(MissionRenderer missionRenderer in _missionRenderers) {
				_CleanUpMissionRenderer(missionRenderer);
			}
		}
		
		_missionRenderers = null;
	}
	
	private void _CleanUpMissionRenderer(MissionRenderer missionRenderer) {
		missionRenderer.OnMissionAnimatedIn -= _HandleAnimatedIn;
		missionRenderer.OnNoNewMissionAvailable -= _HandleAnimatedIn;
	}
	
	private void _FinishMission() {
		// Example: with [A, B], A is finished first, the next report finishes B, and the report
		// after that finds the list empty and leaves for MAIN.
		if(_missionsToFinish.Count == 0) {
			Singleton<StateManager>.Instance.state = "MAIN";
		} else {
			Mission missionToFinish = _missionsToFinish[0];
			_missionsToFinish.Remove(missionToFinish);
			
			foreach(MissionRenderer missionRenderer in _missionRenderers) {
				// Missions are matched by id, and renderers without a mission are skipped.
				if(missionRenderer.mission != null && missionRenderer.mission.id == missionToFinish.id) {
					missionRenderer.Finish(false);
				}
			}
		}
	}
	
	private void _DoFinishMission() {
		// Invoke is called by name, so renaming _FinishMission silently removes the one-second
		// step.
		Invoke("_FinishMission", 1);
	}
	#endregion
	
	#region CALLBACKS
	private void _HandleWorldLevelUpComplete(BaseEvent evt)
	{
		// Leaves for MAIN at once when the world's final level is completed, even with missions
		// left in the queue.
		if(Singleton<WorldManager>.Instance.currentWorld.finalLevelCompleted == true) {
			Singleton<StateManager>.Instance.state = "MAIN";
		}
	}
	
	private void _HandleListContainerShown(StateChangeMovement stm) {
		_DoFinishMission();
	}
	
	private void _HandleCurtainOpened(BaseEvent evt) {
		// Removed on the first call so only one chain is started.
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CURTAIN_OPENED, _HandleCurtainOpened);
		_DoFinishMission();
	}
	
	private void _HandleAnimatedIn(MissionRenderer missionRenderer) {
		_FinishMission();
	}
	
	#endregion
}
