/*
 * Shared base for the game's state controllers: it caches the main camera's ZoomCamera, remembers
 * the previous state, and offers helpers the subclasses call. _StartGame and the restart and quit
 * handlers all run _Reset, which writes per-run variables from the current world and settings into
 * VarManager and resets the tower, brick and power-up managers. Restart and quit dispatch
 * RESET_GAME, close the top popup, and change state only once PopupEvent.CLOSED arrives, going
 * through MISSION_UPDATE when missions are pending. _blocked stops a second request until Enable
 * clears it.
 */
using System;
using UnityEngine;
using System.Collections;

public class BaseStateController : StateController
{
	#region Accessors

	protected GameFlow _gameFlow
	{
		get
		{
			// Null when the flow controller is not a GameFlow, since the cast uses as.
			return _stateFlowController as GameFlow;
		}
	}

	#endregion Accessors

	protected ZoomCamera _zoomCamera;
	protected string _prevStateName;
	protected bool _blocked;
	
	#region StateController
	
	protected override void _Init()
	{
		_zoomCamera = Camera.main.gameObject.GetComponent<ZoomCamera>();
	}
	
	public override void Enable(string prevStateName, System.Object data = null)
	{
		_prevStateName = prevStateName;
		// Each entry re-arms the restart and quit handlers.
		_blocked = false;
	}
	
	public override void Disable(string prevStateName)
	{
	}
	
	#endregion
	
	protected void _StartGame()
	{
		// Guarded so only the first call of a run resets and dispatches START_GAME; _Reset clears
		// the flag and it is set again just after.
		if (!_gameFlow.started)
		{
			_Reset();

			_gameFlow.started = true;
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.START_GAME));
			Singleton<AudioManager>.Instance.PlayMusic("MUSIC_GAME", 1f);
		}
	}
	
	protected void _Reset()
	{
		_gameFlow.started = false;

		Singleton<VarManager>.Instance.SetVar<float>("BrickDropSpeed", Singleton<WorldManager>.Instance.currentWorld.dropSpeed);
		Singleton<VarManager>.Instance.SetVar<float>("WindForce", Singleton<WorldManager>.Instance.currentWorld.windForce);
		// The debug setting replaces the world's enemy heights with fixed ones: start at 10,
		// rising by 1 to 2.
		if (Singleton<SettingsManager>.Instance.debugHighEnemyFreq)
		{
			Singleton<VarManager>.Instance.SetVar<int>("EnemyStartHeight", 10);
			Singleton<VarManager>.Instance.SetVar<int>("EnemyHeightIncreaseMin", 1);
			Singleton<VarManager>.Instance.SetVar<int>("EnemyHeightIncreaseMax", 2);
		}
		else
		{
			Singleton<VarManager>.Instance.SetVar<int>("EnemyStartHeight", Singleton<WorldManager>.Instance.currentWorld.enemyStartHeight);
			Singleton<VarManager>.Instance.SetVar<int>("EnemyHeightIncreaseMin", Singleton<WorldManager>.Instance.currentWorld.enemyHeightIncreaseMin);
			Singleton<VarManager>.Instance.SetVar<int>("EnemyHeightIncreaseMax", Singleton<WorldManager>.Instance.currentWorld.enemyHeightIncreaseMax);
		}
		Singleton<VarManager>.Instance.SetVar<int>("EnemyBaseLevel", Singleton<WorldManager>.Instance.currentWorld.enemyBaseLevel);

		Singleton<VarManager>.Instance.SetVar<int>("Zoom", 0);
		
		// Fully upgraded health (level 3) adds one point: startHealth 3 gives 4, and MaxHealth
		// copies it.
		Singleton<VarManager>.Instance.SetVar<int>("Health", Singleton<SettingsManager>.Instance.startHealth + (Singleton<VarManager>.Instance.GetVar<int>("UpgradableHealth") == 3 ? 1 : 0));
		Singleton<VarManager>.Instance.SetVar<int>("MaxHealth", Singleton<VarManager>.Instance.GetVar<int>("Health"));
		Singleton<VarManager>.Instance.SetVar<float>("CameraHeight", 0f);
		Singleton<VarManager>.Instance.SetVar<float>("CameraOffset", 0f);
		Singleton<VarManager>.Instance.SetVar<bool>("PHYSICS_PAUSED", false);
		
		// Mana grows linearly with upgrade level, e.g. startMana 10, level 2 and 5 per level give
		// 20.
		Singleton<VarManager>.Instance.SetVar<int>("Mana", Singleton<SettingsManager>.Instance.startMana + Singleton<VarManager>.Instance.GetVar<int>("UpgradableMana") * Singleton<SettingsManager>.Instance.manaIncreasePerLevel);
		Singleton<VarManager>.Instance.SetVar<int>("MaxMana", Singleton<VarManager>.Instance.GetVar<int>("Mana"));
		
		Singleton<VarManager>.Instance.SetVar<int>("GOLDEN_MULTIPLIER", 0);
		
		Singleton<TowerLevelManager>.Instance.Reset();
		Singleton<BrickManager>.Instance.Reset();
		Singleton<PowerUpManager>.Instance.Reset();
		
		// The camera is left as is when entering from MAIN.
		if (_prevStateName != "MAIN")
		{
			_zoomCamera.Reset();
		}
	}

	protected void _MoveUIElement(string gameObjectName, int xOffset = 0, int yOffset = 0)
	{
		// GameObject.Find only finds active objects; no match passes null, and the overload below
		// then throws.
		_MoveUIElement(GameObject.Find(gameObjectName), xOffset, yOffset);
	}

	protected void _MoveUIElement(GameObject gameObject, int xOffset = 0, int yOffset = 0)
	{
		Vector3 locPos = gameObject.transform.localPosition;
		locPos.x += xOffset;
		locPos.y += yOffset;
		// Tweens to the offset position over 0.75 s in local space, ignoring time scale so it
		// still runs while time is paused.
		Hashtable hash = new Hashtable();
		hash.Add("time", 0.75f);
		hash.Add("islocal", true);
		hash.Add("position", locPos);
		hash.Add("ignoretimescale", true);
		iTween.MoveTo(gameObject, hash);
	}

	#region Event Handling

	protected virtual void _HandleRestart(BaseEvent evt)
	{
		if (_blocked)
		{
			return;
		}

		// Set before anything else so a repeated restart or quit event in the same state is
		// ignored.
		_blocked = true;

		_Reset();
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.RESET_GAME));
		// The listener goes on before the popup closes so the CLOSED event it triggers is caught.
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.CLOSED, _DoRestart);
		Singleton<PopupManager>.Instance._CloseTopPopup();
	}

	protected virtual void _DoRestart(BaseEvent evt)
	{
		// Removed first so this runs once per restart.
		Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSED, _DoRestart);

		string nextState = "INTRO";
		if (Singleton<MissionManager>.Instance.hasMissionsToFinish)
		{
			// Pending missions are shown first, with the state to go to afterwards handed along.
			Singleton<StateManager>.Instance.ChangeState("MISSION_UPDATE", nextState);
		}
		else
		{
			Singleton<StateManager>.Instance.state = nextState;
		}
	}

	protected virtual void _HandleQuitGame(BaseEvent evt)
	{
		if (_blocked)
		{
			return;
		}

		_blocked = true;
		
		_Reset();
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.RESET_GAME));
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.CLOSED, _DoQuitGame);
		Singleton<PopupManager>.Instance._CloseTopPopup();
	}

	protected virtual void _DoQuitGame(BaseEvent evt)
	{
		Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSED, _DoQuitGame);

		// Quitting returns to MAIN, where restarting goes to INTRO.
		string nextState = "MAIN";
		if (Singleton<MissionManager>.Instance.hasMissionsToFinish)
		{
			Singleton<StateManager>.Instance.ChangeState("MISSION_UPDATE", nextState);
		}
		else
		{
			Singleton<StateManager>.Instance.state = nextState;
		}
	}

	#endregion
}
