/*
 * Plays the selected world's missions that are waiting to be finished, one at a time, on the
 * matching MissionRenderer children. HandlePopupOpened subscribes to every renderer's ready and
 * animated-in events and then starts the chain. Each later step is triggered by those events.
 * MISSION_UPDATE_COMPLETED is dispatched once the queue is empty. _Cleanup detaches the handlers
 * so destroyed renderers keep no references to the popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MissionPopup : BasePopup
{	
	// PRIVATE MEMBERS --------------------------------------------------------------------------
	private const float _SPEED_UP_FACTOR = 4f;

	private MissionRenderer[] _missionRenderers;

	private List<Mission> _missionsToFinish;
	/// <summary>
	/// Counts renderers told to finish whose OnReady has not yet fired; when it drops back to zero
	/// the next queued mission is started.
	/// </summary>
	private int _waitingForMissionReady = 0;
	private bool _speedUpActive = false;

	// PUBLIC METHODS ---------------------------------------------------------------------------

	// INIT

	protected override void _Init()
	{
		SubMenu subMenu = gameObject.GetComponentInChildren<SubMenu>();
		MenuGroup menuGroup = Singleton<MenuManager>.Instance.GetMenuByName("Missions");
		subMenu.CreateSubMenu(menuGroup);

		_missionRenderers = gameObject.GetComponentsInChildren<MissionRenderer>();
		// Captured once at init and consumed from the front by _FinishMission, so its order is the
		// order in which missions are played.
		_missionsToFinish = Singleton<MissionManager>.Instance.GetMissionsToFinish(Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld"));
	}

	// CLEANUP

	protected override void _Cleanup()
	{
		base._Cleanup();

		foreach (MissionRenderer missionRenderer in _missionRenderers) 
		{
			missionRenderer.OnReady -= _HandleMissionRendererReady;
			missionRenderer.OnMissionAnimatedIn -= _HandleAnimatedIn;
			missionRenderer.OnMissionFinished -= _HandleMissionRendererFinished;
		}
	}

	// OVVERIDE

	// POPUP
	public override void HandlePopupOpen()
	{
		base.HandlePopupOpen();
	}

	public override void HandlePopupOpened()
	{
		_UpdateMissionRenderers();
	}

	// PRIVATE METHODS ---------------------------------------------------------------------------

	// MENUITEM 
	private void _UpdateMissionRenderers()
	{
		for (int i = 0; i < _missionRenderers.Length; i++)
		{
			MissionRenderer  missionRenderer = _missionRenderers[i];
			missionRenderer.OnReady += _HandleMissionRendererReady;
			missionRenderer.OnMissionAnimatedIn += _HandleAnimatedIn;
		}

        _FinishMission();
	}

	private void _HandleMissionRendererReady(MenuItemRenderer menuItemRenderer)
	{
		// The handler unsubscribes itself, so each subscription produces at most one decrement.
		menuItemRenderer.OnReady -= _HandleMissionRendererReady;

		_waitingForMissionReady--;
		if (_waitingForMissionReady == 0)
		{
			_FinishMission();
		}
	}

	private void _FinishMission()
	{
        Debug.Log("_FinishMission " + _missionsToFinish.Count);
        if (_missionsToFinish.Count == 0)
        {
            Singleton<EventManager>.Instance.DispatchEvent(new MissionEvent(MissionEvent.MISSION_UPDATE_COMPLETED));
        }
        else
        {
            Mission mission = _missionsToFinish[0];
            // Removing the mission here means each queued mission is handed out once, whichever
            // event calls _FinishMission next.
            _missionsToFinish.Remove(mission);

            foreach (MissionRenderer missionRenderer in _missionRenderers)
            {
                if (missionRenderer.mission != null)
                {
                    if (missionRenderer.mission.id == mission.id)
                    {
                        missionRenderer.OnMissionFinished += _HandleMissionRendererFinished;
                        _waitingForMissionReady++;
                        missionRenderer.Finish(_speedUpActive);
                    }
                }
            }
        }
	}

	private void _HandleAnimatedIn(MissionRenderer missionRenderer)
	{
		missionRenderer.OnMissionAnimatedIn -= _HandleAnimatedIn;

        _FinishMission();		
    }

	private void _HandleMissionRendererFinished(MissionRenderer missionRenderer)
	{
		missionRenderer.OnMissionFinished -= _HandleMissionRendererFinished;
	}
}
