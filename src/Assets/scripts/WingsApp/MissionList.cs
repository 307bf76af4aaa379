/*
 * Runs the mission wrap-up on a menu. It builds the Missions submenu and waits until every
 * MissionRenderer under this object has reported animating in. It then finishes the selected
 * world's pending missions one at a time, starting each next one when the previous renderer
 * reports OnMissionFinished. When the list is empty it dispatches MISSION_UPDATE_COMPLETED.
 */
using UnityEngine;
using System.Collections.Generic;
using WB.Missions;

public class MissionList : MonoBehaviour {
	private MissionRenderer[] _missionRenderers;
	private List<Mission> _missionsToFinish;
	private int _waitingForMissionReady;
	private int _waitingForAnimatedIn;

	private void Start()
	{
		SubMenu subMenu = gameObject.GetComponentInChildren<SubMenu>();
		MenuGroup nextMenuGroup = Singleton<MenuManager>.Instance.GetMenuByName("Missions");
		subMenu.CreateSubMenu(nextMenuGroup);

		_missionRenderers = gameObject.GetComponentsInChildren<MissionRenderer>();

		// The pending list is fetched once, for the world selected when the menu starts.
		// _FinishMission consumes it from the front.
		_missionsToFinish = Singleton<MissionManager>.Instance.GetMissionsToFinish(Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld"));
		_UpdateMissionRenderers();
	}

	private void OnDestroy()
	{
		foreach (MissionRenderer missionRenderer in _missionRenderers)
		{
			missionRenderer.OnReady -= _HandleMissionRendererReady;
			missionRenderer.OnMissionAnimatedIn -= _HandleAnimatedIn;
			missionRenderer.OnMissionFinished -= _HandleMissionRendererFinished;
		}
	}

	private void _UpdateMissionRenderers()
	{
		// The renderer count sets how many animate-in events must arrive. With zero renderers no
		// such event comes, and the sequence does not start.
		_waitingForAnimatedIn = _missionRenderers.Length;
		for (int i = 0; i < _missionRenderers.Length; i++)
		{
			MissionRenderer missionRenderer = _missionRenderers[i];
			missionRenderer.OnReady += _HandleMissionRendererReady;
			missionRenderer.OnMissionAnimatedIn += _HandleAnimatedIn;
		}
	}

	private void _HandleMissionRendererReady(MenuItemRenderer menuItemRenderer)
	{
		menuItemRenderer.OnReady -= _HandleMissionRendererReady;
		_waitingForMissionReady--;
	}

	/// <summary>
	/// Takes the first pending mission off the list and calls Finish(false) on each renderer that
	/// shows it, subscribing to that renderer's OnMissionFinished first. If no renderer shows the
	/// mission, no OnMissionFinished subscription is made, so this chain does not call
	/// _FinishMission again.
	/// </summary>
	private void _FinishMission()
	{
		// Are there any more missions to finish?
		if (_missionsToFinish.Count == 0) {
			Singleton<EventManager>.Instance.DispatchEvent(new MissionEvent(MissionEvent.MISSION_UPDATE_COMPLETED, null));
		} else {
			Mission mission = _missionsToFinish[0];
			_missionsToFinish.Remove(mission);

			// Find the renderer for this mission and finish it
			foreach (MissionRenderer renderer in _missionRenderers) {
				if (renderer.mission != null && renderer.mission.id == mission.id) {
					renderer.OnMissionFinished += _HandleMissionRendererFinished;
					_waitingForMissionReady++;
					renderer.Finish(false);
				}
			}
		}
	}

	/// <summary>
	/// Each renderer unsubscribes on its first event, so a renderer can lower the count only once.
	/// </summary>
	private void _HandleAnimatedIn(MissionRenderer missionRenderer)
	{
		missionRenderer.OnMissionAnimatedIn -= _HandleAnimatedIn;
		_waitingForAnimatedIn--;
		if (_waitingForAnimatedIn == 0) {
			_FinishMission();
		}
	}

	/// <summary>
	/// Unsubscribes the renderer, then moves on to the next pending mission.
	/// </summary>
	private void _HandleMissionRendererFinished(MissionRenderer missionRenderer)
	{
		missionRenderer.OnMissionFinished -= _HandleMissionRendererFinished;
		_FinishMission();
	}
}
