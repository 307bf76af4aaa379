/*
 * Top-level flow for the game's states. _Init waits for GameManager to report ready, starting it
 * if needed, then subscribes to game, popup and curtain events, registers one controller per state
 * and enters START. Each update the Escape key pauses during play, quits from START or MAIN, or
 * otherwise dispatches BACK, and is ignored while the curtain is closed. A popup closing with
 * status 0 clears the pause flag, and a normal game end adds earned coins to the total.
 */
using UnityEngine;

public class GameFlow : StateManagerFlowController
{
	private bool _curtainClosed;

	#region Properties
	/// <summary>
	/// Set by BaseStateController._StartGame and cleared by its _Reset.
	/// </summary>
	public bool started;

	protected override void _Init()
	{
		base._Init();

		if (!Singleton<GameManager>.Instance.started)
		{
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.GAME_READY, _HandleGameReady);
			Singleton<GameManager>.Instance.Start();
		}
		else
		{
			// Already started, so no GAME_READY will come; set up at once.
			_HandleGameReady(null);
		}
	}
	
	protected override void _UpdateController()
	{
		if (!_curtainClosed)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				string state = Singleton<StateManager>.Instance.state;
				// INTRO only pauses when no tutorial is active.
				if (state == "GAME" || (state == "INTRO" && !Singleton<TutorialsManager>.Instance.hasActiveTutorial))
				{
					pause();
				}
				else if (state == "START" || state == "MAIN")
				{
					Application.Quit();
				}
				else if (Singleton<EventManager>.exists)
				{
					Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.BACK));
				}
			}
		}
	}

	private void _HandleGameReady(BaseEvent EventType)
	{
		// Stops listening so setup runs once.
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.GAME_READY, _HandleGameReady);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.NORMAL_GAME_ENDED, _HandleNormalEndGame);
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.CLOSED, _HandlePopupClosed);

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.CLOSE_CURTAIN, _HandleCurtainClosed);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.CURTAIN_OPENED, _HandleCurtainOpened);

		// a save may be in another world while the controls tutorial has not been completed yet
		if (!Singleton<VarManager>.Instance.GetVar<bool>("TUTORIAL_CONTROLS") && Singleton<WorldManager>.Instance.currentWorld.id != "WORLD_1")
		{
			// Forces WORLD_1 and keeps the world selector's index in step with it.
			Singleton<WorldManager>.Instance.SelectWorldByName("WORLD_1");
			Singleton<WorldSelectManager>.Instance.worldIndex = Singleton<WorldManager>.Instance.currentWorldIndex;
		}

		AddStateController("START", gameObject.AddComponent<StartStateController>());
		AddStateController("MAIN", gameObject.AddComponent<MainStateController>());
		AddStateController("INTRO", gameObject.AddComponent<IntroStateController>());
		AddStateController("GAME", gameObject.AddComponent<GameStateController>());
		AddStateController("PLACE_ROOF", gameObject.AddComponent<RoofStateController>());
		AddStateController("BASK", gameObject.AddComponent<BaskStateController>());
		// One controller serves all three mission update states.
		AddStateController(new string[] { "MISSION_UPDATE", "MISSION_UPDATE_DONE", "MISSION_UPDATE_DONE_NEXT" }, gameObject.AddComponent<MissionUpdateStateController>());
		AddStateController("PAUSE", gameObject.AddComponent<PauseStateController>());

		// Set last, after every controller is registered.
		Singleton<StateManager>.Instance.state = "START";
	}

	protected override void _Cleanup()
	{
		base._Cleanup();

		if (Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.NORMAL_GAME_ENDED, _HandleNormalEndGame);
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSED, _HandlePopupClosed);

			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CLOSE_CURTAIN, _HandleCurtainClosed);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CURTAIN_OPENED, _HandleCurtainOpened);
		}
	}

	#endregion
	
	public void pause()
	{
		// Ignored while already paused, so a second request does not open another Pause popup.
		if (Singleton<GameManager>.Instance.paused)
		{
			return;
		}

		Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.REQUEST_OPEN, "Pause"));
	}

	#region Private Functions

	private void _HandlePopupClosed(BaseEvent evt)
	{
		// Popup data must be a boxed int; only status 0 clears the pause flag.
		int status = (int)evt.data;
		if (status == 0)
		{
			Singleton<GameManager>.Instance.paused = false;
		}
	}

	private void _HandleNormalEndGame(BaseEvent evt)
	{
		// Adds this run's CoinsEarned to the total Coins, only on a normal end.
		Singleton<VarManager>.Instance.AddToVar<int>("Coins", Singleton<VarManager>.Instance.GetVar<int>("CoinsEarned"));
	}

	private void _HandleCurtainClosed(BaseEvent evt)
	{
		_curtainClosed = true;
	}

	private void _HandleCurtainOpened(BaseEvent evt)
	{
		_curtainClosed = false;
	}
	#endregion
}
