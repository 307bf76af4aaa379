/*
 * Drives the world selection menu. Enable plays menu music and scrolls to a newly unlocked world
 * if there is one; otherwise it offers a rating prompt or an ad, depending on the previous state.
 * It then listens for world buttons, swipes and world changes. Each change shows or hides the menu
 * controls and tweens a float world index from where it is to the current world, feeding
 * WorldSelectManager so the view glides between worlds. When the glide ends, a pending unlock
 * animation plays, or, when every world is done but the final tutorial is not, the state moves to
 * INTRO.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// State change controller for the Main state
/// Contains logic for the entire world selection, moving in between them and so on
/// </summary>
public class MainStateController : BaseStateController
{
	#region PROPERTIES
	/// <summary>
	/// True when every world is completed but the TUTORIAL_GAME_COMPLETED flag is still false.
	/// </summary>
	private bool _isFinalTutorialPending {
		get {
			return Singleton<WizardLevelManager>.Instance.allWorldsCompleted && !Singleton<VarManager>.Instance.GetVar<bool>("TUTORIAL_GAME_COMPLETED");
		}
	}
	#endregion
	
	#region FIELDS
	/// <summary>
	/// Set while the menu scrolls to a newly unlocked world; the prev and next handlers ignore
	/// input until _HandleWorldUnlockShown clears it.
	/// </summary>
	private bool _showingUnlock;
	
	private GameObject _startButton;
	private GameObject _shopButton;
	private GameObject _settingButtons;
	private GameObject _worldScoreBoardContainer;
	
	// Show list complete animation
	bool _initialAnimationShown;
	
	// Tracks the index for world
	float _oldWorldIndex = -1;
	#endregion
	
	#region METHODS
	
	protected override void _Init() {
		base._Init();
		_startButton = Singleton<WorldSelectManager>.Instance.startButton;
		_shopButton = Singleton<WorldSelectManager>.Instance.shopButton;
		_settingButtons = Singleton<WorldSelectManager>.Instance.settingButtons;
		_worldScoreBoardContainer = Singleton<WorldSelectManager>.Instance.worldScoreBoardContainer.gameObject;
		// Seeded from the current world so the first tween after Enable starts in place instead of
		// sliding in from -1.
		_oldWorldIndex = Singleton<WorldManager>.Instance.currentWorldIndex;
	}
	
	public override void Enable(string prevStateName, object data=null) {
		Singleton<AudioManager>.Instance.PlayMusic("MUSIC_MENU");
		
		_showingUnlock = false;
		// An unlock scroll takes priority, and no rating prompt or ad is shown in that case.
		if(!_ShowWorldUnlock()) {
			if(prevStateName == "MISSION_UPDATE" || prevStateName == "BASK") {
				// See if its time for rate us
				if(!_CheckForRateUs()) {
					_ShowAd();
				}
			} else if(prevStateName == "INTRO" || prevStateName == "GAME") {
				_ShowAd();
			}
		}
		
		// Reset each visit so the first control reveal uses the delayed animation.
		_initialAnimationShown = false;
		
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_WORLD, _HandleStartWorld);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.NEXT_WORLD, _HandleNextWorld);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.PREV_WORLD, _HandlePrevWorld);
		FingerGestures.OnGestureEvent += _HandleGesture;
		
		Singleton<EventManager>.Instance.AddEventListener("SelectedWorld", _HandleWorldChange);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.WORLD_UNLOCK_SHOWN, _HandleWorldUnlockShown);
		
		// Dispatch the event to update things so first level is shown
		_HandleWorldChange(null);
		
		Singleton<TutorialsManager>.Instance.UpdateCurrentTutorial(true);
	}
	
	public override void Disable(string prevStateName) {
		// FingerGestures.OnGestureEvent is a static event, so it is removed outside the
		// EventManager check.
		FingerGestures.OnGestureEvent -= _HandleGesture;
		
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_WORLD, _HandleStartWorld);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.NEXT_WORLD, _HandleNextWorld);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.PREV_WORLD, _HandlePrevWorld);
			
			Singleton<EventManager>.Instance.RemoveEventListener("SelectedWorld", _HandleWorldChange);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.WORLD_UNLOCK_SHOWN, _HandleWorldUnlockShown);
		}
	}
	
	private void _PreviousWorld() {
		if(Singleton<WorldManager>.Instance.hasPreviousWorld) {
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SWOOSH));
			Singleton<WorldManager>.Instance.SelectPrevWorld();
		}
	}
	
	private void _NextWorld() {
		if(Singleton<WorldManager>.Instance.hasNextWorld) {
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SWOOSH));
			Singleton<WorldManager>.Instance.SelectNextWorld();
		}
	}
	
	private bool _ShowWorldUnlock() {
		int unlockIndex = Singleton<WorldManager>.Instance.newlyUnlockedWorldIndex;
		if(unlockIndex > -1) {
			_showingUnlock = true;
			int currentIndex = Singleton<WorldManager>.Instance.currentWorldIndex;
			int deltaIndex = unlockIndex - currentIndex;
			// Steps one world at a time toward the unlocked one, each step sending SWOOSH.
			// Example: current 1 and unlocked 3 give deltaIndex 2 and two _NextWorld calls. The
			// local counter moves even if no world is there, so the loop always stops after that
			// many steps.
			while(currentIndex != unlockIndex) {
				if(deltaIndex > 0) {
					_NextWorld();
					currentIndex++;
				} else {
					_PreviousWorld();
					currentIndex--;
				}
			}
			// Returning true tells Enable that an unlock is in progress.
			return true;
		}
		return false;
	}
	
	private void _ShowAd() {
		bool canShowAd = false;
		canShowAd = true;
		
		if(canShowAd) {
			Singleton<AdManager>.Instance.ShowAd();
		}
	}
	
	private bool _CheckForRateUs() {
		if(_isFinalTutorialPending) {
			// Don't bug
			return false;
		}
		
		// Only asks when the WORLD_2 variable is at least 1; CheckForRating's result is passed
		// back so Enable can skip the ad.
		int world1Stars = Singleton<VarManager>.Instance.GetVar<int>("WORLD_2");
		bool canShowRateUs = world1Stars >=1;
			if(canShowRateUs) {
			Debug.Log("Asking For Rating");
			string title = Singleton<LanguageManager>.Instance.GetById("RATE_POPUP_TITLE");
			string desc = Singleton<LanguageManager>.Instance.GetById("RATE_POPUP_TEXT");
			return Singleton<RatingsManager>.Instance.CheckForRating(title, desc);
			}
		return false;
	}
	
	private void _HandleWorldChange(BaseEvent evt) {
		World world = Singleton<WorldManager>.Instance.currentWorld;
		
		// Three cases: unlocked and shown reveals every control; unlocked but not yet shown hides
		// them all while the unlock plays; locked hides only the start button.
		if(world.unlocked && world.unlockShown) {
			// The delayed show runs once per Enable, and later world changes use the plain Show.
			if(!_initialAnimationShown) {
				StateChangeMovement.MoveExternal(_startButton, "ShowDelayed", false);
				StateChangeMovement.MoveExternal(_shopButton, "ShowDelayed", false);
				StateChangeMovement.MoveExternal(_settingButtons, "ShowDelayed", false);
				StateChangeMovement.MoveExternal(_worldScoreBoardContainer, "ShowDelayed", false);
				_initialAnimationShown = true;
			} else {
				StateChangeMovement.MoveExternal(_startButton, "Show", false);
				StateChangeMovement.MoveExternal(_shopButton, "Show", false);
				StateChangeMovement.MoveExternal(_settingButtons, "Show", false);
				StateChangeMovement.MoveExternal(_worldScoreBoardContainer, "Show", false);
			}
		} else {
			StateChangeMovement.MoveExternal(_startButton, "Hide", false);
			
			// Hide all when its attempting to show the unlock for a locked world
			if(world.unlocked && !world.unlockShown) {
				StateChangeMovement.MoveExternal(_shopButton, "Hide", false);
				StateChangeMovement.MoveExternal(_settingButtons, "Hide", false);
				StateChangeMovement.MoveExternal(_worldScoreBoardContainer, "Hide", false);
			}
		}
		
		float newWorldIndex = Singleton<WorldManager>.Instance.currentWorldIndex;
		// Stop any existing animation
		iTween.Stop(gameObject);
		Hashtable hash = new Hashtable();
		hash.Add("from", _oldWorldIndex);
		hash.Add("to", newWorldIndex);
		hash.Add("time", 0.5f);
		hash.Add("onupdate", "_HandleIndexUpdate");
		hash.Add("onupdatetarget", gameObject);
		hash.Add("oncomplete", "_HandleIndexUpdateComplete");
		hash.Add("oncompletetarget", gameObject);
		hash.Add("easetype", iTween.EaseType.easeInOutCubic);
		iTween.ValueTo(gameObject, hash);
	}
	
	private void _HandleWorldUnlockShown(BaseEvent evt) {
		_showingUnlock = false;
		_HandleWorldChange(null);
		// WORLD_6 without the TUTORIAL_ENDLESS flag goes straight to INTRO; otherwise the rating
		// prompt may show, and its result is unused.
		if(Singleton<WorldManager>.Instance.currentWorld.id == "WORLD_6" && !Singleton<VarManager>.Instance.GetVar<bool>("TUTORIAL_ENDLESS")) {
			Singleton<StateManager>.Instance.state = "INTRO";
		} else {
			_CheckForRateUs();
		}
		
	}
	
	#region Level Change FX Callbacks
	private void _HandleIndexUpdate(float index) {
		_oldWorldIndex = index;
		// Each tween step moves the selection view to the fractional index.
		Singleton<WorldSelectManager>.Instance.worldIndex = index;
	}
	
	private void _HandleIndexUpdateComplete() {
		World world = Singleton<WorldManager>.Instance.currentWorld;
		
		// The unlock animation takes priority over the final-tutorial jump, and
		// WORLD_CHANGE_COMPLETE is dispatched in every case.
		if(world.unlocked && !world.unlockShown) {
			Singleton<WorldSelectManager>.Instance.floor.currentWorldRenderer.PlayUnlockAnimation();
		} else if(_isFinalTutorialPending) {
			Singleton<StateManager>.Instance.state = "INTRO";
		}
		
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.WORLD_CHANGE_COMPLETE));
	}
	#endregion
	
	#region Callbacks
	private void _HandleStartWorld(BaseEvent evt) {
		
		// Start is ignored while any popup is open, or while the world is locked or its unlock has
		// not yet been shown.
		if(Singleton<PopupManager>.Instance.openPopupCount > 0) {
			return;
		}
		
		if(!Singleton<WorldManager>.Instance.currentWorld.unlocked || !Singleton<WorldManager>.Instance.currentWorld.unlockShown) {
			return;
		}
		
		Singleton<StateManager>.Instance.state = "INTRO";
	}
	
	private void _HandlePrevWorld(BaseEvent evt) {
		if(!_showingUnlock) {
			_PreviousWorld();
		}
	}
	
	private void _HandleNextWorld(BaseEvent evt) {
		if(!_showingUnlock) {
			_NextWorld();
		}
	}
	
	private void _HandleGesture(Gesture gesture) {
		
		if(gesture is SwipeGesture) {
			SwipeGesture swipe = (SwipeGesture)gesture;
			// Swiping right goes back a world and swiping left goes forward, diagonals included;
			// other directions do nothing.
			switch(swipe.Direction) {
			case FingerGestures.SwipeDirection.Right:
			case FingerGestures.SwipeDirection.UpperRightDiagonal:
			case FingerGestures.SwipeDirection.LowerRightDiagonal:
				_PreviousWorld();
				break;
			case FingerGestures.SwipeDirection.Left:
			case FingerGestures.SwipeDirection.UpperLeftDiagonal:
			case FingerGestures.SwipeDirection.LowerLeftDiagonal:
				_NextWorld();
				break;
			}
		}
	}
	#endregion
	#endregion
}
