/*
 * Starts a run and holds it in the intro until the player acts. Building on GameStateController,
 * Enable refreshes the current tutorial and starts the game. With an active tutorial it waits for
 * that tutorial to complete; otherwise it waits for the first brick to be placed, dropped or
 * discarded. Either path switches to GAME.
 */
using UnityEngine;

/// <summary>
/// State change controller for Intro state
/// Contains logic to start game and intro tutorials for required levels
/// </summary>
public class IntroStateController : GameStateController {
	
	#region FIELDS
	#endregion
	
	#region METHODS
	
	public override void Enable (string prevStateName, object data = null)
	{		
		base.Enable (prevStateName, data);
		
		// The tutorial is refreshed before the hasActiveTutorial check below, which decides which
		// path is taken.
		Singleton<TutorialsManager>.Instance.UpdateCurrentTutorial(false);
		_StartGame ();
		
		if(Singleton<TutorialsManager>.Instance.hasActiveTutorial) {
			Singleton<TutorialsManager>.Instance.OnTutorialComplete += HandleTutorialComplete;
			Singleton<TutorialsManager>.Instance.StartTutorials();
		} 
		else {
			// Any of the three brick events counts as the first move, and all of them route to one
			// handler.
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_PLACED, _HandleFirstBrickUsed);
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_DROPPED, _HandleFirstBrickUsed);
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_DISCARDED, _HandleFirstBrickUsed);
		}
	}
	
	public override void Disable (string prevStateName)
	{
		base.Disable (prevStateName);
		
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_PLACED, _HandleFirstBrickUsed);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_DROPPED, _HandleFirstBrickUsed);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_DISCARDED, _HandleFirstBrickUsed);
	    }
		
		// Tutorial hooks are only undone while a tutorial is still active, e.g. when the state
		// ends before the tutorial completes.
		if(Singleton<TutorialsManager>.exists && Singleton<TutorialsManager>.Instance.hasActiveTutorial) {
			Singleton<TutorialsManager>.Instance.OnTutorialComplete -= HandleTutorialComplete;
			Singleton<TutorialsManager>.Instance.StopTutorials();
		}
	}
	
	void HandleTutorialComplete (TutorialsManager tutorialsManager)
	{
		Singleton<TutorialsManager>.Instance.OnTutorialComplete -= HandleTutorialComplete;
		Singleton<TutorialsManager>.Instance.StopTutorials();
		// Health is refilled to the configured start value before GAME takes over, since GAME ends
		// the run as soon as Health is zero or below.
		Singleton<VarManager>.Instance.SetVar<int>("Health", Singleton<SettingsManager>.Instance.startHealth);
		Singleton<StateManager>.Instance.state = "GAME";
	}
	
	private void _HandleFirstBrickUsed(BaseEvent evt) {
		Singleton<StateManager>.Instance.state = "GAME";
	}
	#endregion
}
