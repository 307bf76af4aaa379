/*
 * Presents one active mission slot as a row that slides in, shows a tick or cross, plays a
 * completion sequence and slides out. SetData binds the row to an ActiveMission and listens for
 * the event named by its variable; when that fires, the row animates in and reloads the mission
 * shown. Finish runs a fixed chain: the check icon, a one-second wait, STAR_EARNED round trips
 * while stars remain to show, then a slide out that reports to MissionManager and raises
 * OnMissionFinished. Most timings are divided by _speedUpFactor.
 */
using UnityEngine;
using System.Collections;

public class MissionRenderer : MenuItemRenderer
{
	public delegate void MissionRendererStatusHandler(MissionRenderer missionRenderer);
	public event MissionRendererStatusHandler OnMissionAnimatedIn;
	public event MissionRendererStatusHandler OnMissionFinished;
	public event MissionRendererStatusHandler OnNoNewMissionAvailable;

	// PRIVATE MEMBERS --------------------------------------------------------------------------
	private const int X_OFFSET = 850;
	private const int DEFAULT_START_X = 270;

	private UILabel _itemName;
	private UILabel _itemSubline;

	private GameObject _skipButton;
	private UIButtonDelegate _skipButtonDelegate;

	private GameObject _missionCompleted;

    private GameObject _background;
    private GameObject _backgroundMaster;

	private GameObject _iconCorrect;
	private GameObject _iconIncorrect;

	private bool _buyButtonAvailable { get { return Singleton<SettingsManager>.Instance.debugSkipMissions; } }

	private ActiveMission _activeMission;
    private Mission _mission;
	private float _speedUpFactor = 1f;
	private float _startX;

	// PUBLIC METHODS ---------------------------------------------------------------------------
	public Mission mission {
		get
		{
			return _mission;
		}
	}

	public float speedUpFactor {
		set
		{
			_speedUpFactor = value;
		}
	}

	// INIT
	protected override void _Init()
	{
		base._Init();

		_itemName = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "ItemName");
		_itemSubline = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "ItemSubLine");

		_background = ZentaVel.FindChildByName(gameObject, "background");
        _backgroundMaster = ZentaVel.FindChildByName(gameObject, "backgroundMaster");
		_iconCorrect = ZentaVel.FindChildByName(gameObject, "IconCorrect");
		_iconCorrect.SetActive(false);

		_iconIncorrect = ZentaVel.FindChildByName(gameObject, "IconIncorrect");

		// The scene position becomes the resting x for both tweens; an x of exactly 0 is treated
		// as unset and replaced by 270.
		_startX = transform.localPosition.x;
		if (_startX == 0)
		{
			_startX = DEFAULT_START_X;
		}

		_skipButton = ZentaVel.FindChildByName(gameObject, "BtnSkip");
		_skipButtonDelegate = _skipButton.AddComponent<UIButtonDelegate>();
		_skipButtonDelegate.OnClickEvent += _HandleSkipClick;
		_skipButtonDelegate.includeChildren = true;
		_skipButton.SetActive(_buyButtonAvailable);		
	}

	// CLEANUP
	protected override void _Cleanup()
	{
		base._Cleanup();

		// EventManager is touched only if it still exists, since during teardown it may already be
		// gone.
		if (Singleton<EventManager>.exists)
        {
            if (_activeMission != null)
            {
                Singleton<EventManager>.Instance.RemoveEventListener(_activeMission.varName, _HandleMissionChanged);
            }

			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.STAR_SHOWN, _HandleStarShown);
			Singleton<EventManager>.Instance.RemoveEventListener(MissionEvent.STAR_EARNED_COMPLETE, _HandleStarEarnedCompleted);
		}

		if (_skipButtonDelegate != null)
		{
			_skipButtonDelegate.OnClickEvent -= _HandleSkipClick;
		}

		if (_mission != null)
		{
			_mission.OnMissionUpdated -= _HandleMissionUpdated;
		}
	}

	// OVVERIDE
	public override void SetData(DataItem menuItem)
	{
		_activeMission = menuItem as ActiveMission;
		// The ActiveMission's varName is used as the event name; its firing means the slot changed
		// and triggers _HandleMissionChanged.
		Singleton<EventManager>.Instance.AddEventListener(_activeMission.varName, _HandleMissionChanged);

		_UpdateMission();
	}

	// BUTTONS
	protected void _HandleSkipClick(BaseEvent evt)
	{
		// The mission is looked up again by the slot variable rather than taken from _mission,
		// then handed to MissionManager.ForceFinishMission before the finish sequence plays.
		Mission mission = Singleton<MissionManager>.Instance.GetMissionByVarName(_activeMission.varName);
		if (mission != null)
		{
			Singleton<MissionManager>.Instance.ForceFinishMission(mission);	
			Finish();
		}
	}

	// PRIVATE METHODS ---------------------------------------------------------------------------

	// MENUITEM 
	private void _UpdateMission()
	{
		// The base renderer is fed a MissionUnlockShopItem built from the slot variable, replacing
		// whatever SetData received.
		_menuItem = new MissionUnlockShopItem(_activeMission.varName);
		base.SetData(_menuItem);

		// Detaching from the previous mission before rebinding keeps a single OnMissionUpdated
		// subscription when the slot changes repeatedly.
		if (_mission != null)
		{
			_mission.OnMissionUpdated -= _HandleMissionUpdated;
		}

		_mission = Singleton<MissionManager>.Instance.GetMissionByVarName(_activeMission.varName);

		if (_mission != null)
        {
			_mission.OnMissionUpdated += _HandleMissionUpdated;

			_itemName.text = _mission.GetName();

			gameObject.SetActive(true);

			_background.SetActive(!_mission.isMasterMission);
			_backgroundMaster.SetActive(_mission.isMasterMission);

			// A completion object left from an earlier mission is destroyed so it does not linger
			// on the new one.
			if (_missionCompleted != null)
			{
				Destroy(_missionCompleted);
				_missionCompleted = null;
			}

			_UpdateCompletedIcon();
        }
        else
        {
			_itemName.text = string.Empty;
			if (_itemSubline != null)
			{
				_itemSubline.text = string.Empty;
			}

			_iconCorrect.SetActive(false);
			_iconIncorrect.SetActive(false);

			// With no mission in the slot, the row is blanked and listeners are told there is
			// nothing new to show.
			if (OnNoNewMissionAvailable != null)
			{
				OnNoNewMissionAvailable(this);
			}
        }
	}

	private void _UpdateCompletedIcon()
	{
		// The icon reflects progress only in the INTRO, GAME, PAUSE and SUB_MENU states; in any
		// other state the cross is shown regardless.
		if ( 
			Singleton<StateManager>.Instance.state == "INTRO" ||
			Singleton<StateManager>.Instance.state == "GAME" ||
			Singleton<StateManager>.Instance.state == "PAUSE" ||
			Singleton<StateManager>.Instance.state == "SUB_MENU" 
		)
		{
			if (_mission.isCompleted() || _mission.wasCompletedEarlier)
			{
				_iconCorrect.SetActive(true);
				_iconIncorrect.SetActive(false);
			}
			else
			{
				_iconCorrect.SetActive(false);
				_iconIncorrect.SetActive(true);		
			}
		}
		else
		{
			_iconCorrect.SetActive(false);
			_iconIncorrect.SetActive(true);
		}
	}

	private void _HandleMissionUpdated(Mission mission)
	{
		_itemName.text = _mission.GetName();
	}

	private void _HandleMissionChanged(BaseEvent evt)
	{
		AnimateIn();
		// Both the slide-in and the content refresh wait 0.4 / _speedUpFactor seconds, for example
		// 0.4 s at factor 1 or 0.1 s at factor 4.
		Invoke("_UpdateMission", 0.4f / _speedUpFactor);
	}

	public void AnimateIn()
	{
		Invoke("_AnimateIn",0.4f / _speedUpFactor);
	}

	private void _AnimateIn()
	{
		Vector3 position = gameObject.transform.localPosition;
		// The row jumps off-screen first and then tweens back: with _startX 270 it starts at -580
		// and eases to 270 over 0.6 / _speedUpFactor seconds, ignoring time scale.
		position.x = _startX - X_OFFSET;
		gameObject.transform.localPosition = position;

		Hashtable animationParams = new Hashtable();
		animationParams.Add("time", 		 0.6f / _speedUpFactor);
		animationParams.Add("islocal", 		 true);
		animationParams.Add("ignoretimescale",true);
		animationParams.Add("x", 			 _startX);
		animationParams.Add("easetype", 	 iTween.EaseType.easeOutBack);
		animationParams.Add("oncomplete", 	 "_HandleAnimateInComplete");
		animationParams.Add("oncompletarget",gameObject);

		iTween.MoveTo(gameObject, animationParams);

		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.SHOW_MISSION));
	}

	private void _HandleAnimateInComplete()
	{
		if (OnMissionAnimatedIn != null)
		{
			OnMissionAnimatedIn(this);
		}
	}

	public void Finish(bool speedUp = false)
	{
		Debug.Log("Finish Mission " + _mission.id);
		_ShowCompletionAnimation();
	}

	private void _ShowCompletionAnimation()
	{
		_iconCorrect.SetActive(true);
		_iconIncorrect.SetActive(false);

		UISpriteAnimation animation = _iconCorrect.GetComponent<UISpriteAnimation>();
		animation.Reset();

		// After one second, which is not scaled by _speedUpFactor, the star sequence starts.
		Invoke("_HandleMissionCompletedAnimationCompleted", 1f);

		Singleton<EventManager>.Instance.DispatchEvent(new MissionEvent(MissionEvent.SHOW_COMPLETED_CHECK));
	}

	private void _HandleMissionCompletedAnimationCompleted()
	{
		_RemoveStar();
	}

	// STAR
	private void _RemoveStar()
	{
		// Loops through the event system: each pass dispatches STAR_EARNED and waits for
		// STAR_EARNED_COMPLETE, whose handler calls back here, until starsToShow is no longer
		// positive and the row slides out.
		if (_mission.starsToShow > 0)
		{			
			// The guard avoids a second STAR_SHOWN subscription if an earlier pass is still
			// waiting; STAR_EARNED_COMPLETE needs no guard because its handler removes itself
			// before calling back.
			if (!Singleton<EventManager>.Instance.HasEventListener(GameEvent.STAR_SHOWN,_HandleStarShown))
			{
				Singleton<EventManager>.Instance.AddEventListener(GameEvent.STAR_SHOWN,_HandleStarShown);
			}

			Singleton<EventManager>.Instance.AddEventListener(MissionEvent.STAR_EARNED_COMPLETE,_HandleStarEarnedCompleted);

			MissionEvent missionEvent = new MissionEvent(MissionEvent.STAR_EARNED,_mission);

			Singleton<EventManager>.Instance.DispatchEvent(missionEvent);
		}
		else
		{
			_AnimateOut();
		}
	}

	private void _HandleStarShown(BaseEvent evt)
	{
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.STAR_SHOWN,_HandleStarShown);
		_mission.StarShown();
	}

	private void _HandleStarEarnedCompleted(BaseEvent evt)
	{
		Singleton<EventManager>.Instance.RemoveEventListener(MissionEvent.STAR_EARNED_COMPLETE,_HandleStarEarnedCompleted);

		_RemoveStar();
	}

	// EXIT
	private void _AnimateOut()
	{
		Hashtable animationParams = new Hashtable();
		animationParams.Add("time",	0.6f / _speedUpFactor);
		animationParams.Add("islocal", true);
		animationParams.Add("ignoretimescale",true);
		// The row leaves to the right: with _startX 270 the tween ends at 1120.
		animationParams.Add("x", _startX + X_OFFSET);
		animationParams.Add("easetype", iTween.EaseType.easeInBack);
		animationParams.Add("onstart", "_HandleAnimateOutStart");
		animationParams.Add("onstarttarget", gameObject);
		animationParams.Add("oncomplete", "_HandleFinishComplete");
		animationParams.Add("oncompletarget",gameObject);

		iTween.MoveTo(gameObject, animationParams);
	}

	private void _HandleAnimateOutStart()
	{
		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.HIDE_MISSION));
	}

	private void _HandleFinishComplete()
	{
		// MissionManager.FinishMission is called only after the slide-out tween completes, and
		// OnMissionFinished is raised after it.
		Singleton<MissionManager>.Instance.FinishMission(mission);

		if (OnMissionFinished != null)
		{
			OnMissionFinished(this);
		}
	}
}
