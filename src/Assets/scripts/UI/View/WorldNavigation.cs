/*
 * Shows or hides the previous and next world buttons of the main screen. Start adds a click
 * delegate to each button it finds and picks its Show and Hide StateChangeMovement components by
 * label, then listens for state changes, world selection and world-unlock-shown events. A click
 * dispatches PREV_WORLD or NEXT_WORLD only when WorldManager has a world in that direction. Button
 * visibility is recomputed only while the state is MAIN, instantly after a world change and
 * animated after a state change.
 */
using UnityEngine;

public class WorldNavigation : MonoBehaviour {
	private GameObject _prevButton;
	private UIButtonDelegate _prevButtonDelegate;
	private StateChangeMovement _prevButtonShow;
	private StateChangeMovement _prevButtonHide;
	
	private GameObject _nextButton;
	private UIButtonDelegate _nextButtonDelegate;
	private StateChangeMovement _nextButtonShow;
	private StateChangeMovement _nextButtonHide;


	// Use this for initialization
	void Start () {
		_prevButton = ZentaVel.FindChildByName(gameObject, "PrevButton");
		if(_prevButton != null){
			_prevButtonDelegate = _prevButton.AddComponent<UIButtonDelegate>();
			_prevButtonDelegate.OnClickEvent += _HandlePrevClick;
			_prevButtonDelegate.includeChildren = true;

			StateChangeMovement[] movements = _prevButton.GetComponents<StateChangeMovement>();
			foreach(StateChangeMovement movement in movements){
				// If several movements share a label, the last one found is kept.
				if(movement.label == "Show"){
					_prevButtonShow = movement;
				}

				if(movement.label == "Hide"){
					_prevButtonHide = movement;
				}
			}
		}

		_nextButton = ZentaVel.FindChildByName(gameObject, "NextButton");
		if(_nextButton != null){
			_nextButtonDelegate = _nextButton.AddComponent<UIButtonDelegate>();
			_nextButtonDelegate.OnClickEvent += _HandleNextClick;
			_nextButtonDelegate.includeChildren = true;

			StateChangeMovement[] movements = _nextButton.GetComponents<StateChangeMovement>();
			foreach(StateChangeMovement movement in movements){
				if(movement.label == "Show"){
					_nextButtonShow = movement;
				}

				if(movement.label == "Hide"){
					_nextButtonHide = movement;
				}
			}
		}

		Singleton<EventManager>.Instance.AddEventListener(StateEvent.CHANGE, _HandleStateChange);
		Singleton<EventManager>.Instance.AddEventListener("SelectedWorld", _HandleWorldSelected);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.WORLD_UNLOCK_SHOWN, _HandleWorldSelected);

		// Syncs the buttons once at startup; the handler does not read the event, so null is
		// accepted.
		_HandleWorldSelected(null);
	}

	void OnDestroy(){
		if(Singleton<EventManager>.exists){
			Singleton<EventManager>.Instance.RemoveEventListener("SelectedWorld", _HandleWorldSelected);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.WORLD_UNLOCK_SHOWN, _HandleWorldSelected);
			Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE, _HandleStateChange);
		}

		if(_prevButtonDelegate != null){
			_prevButtonDelegate.OnClickEvent -= _HandlePrevClick;
		}

		if(_nextButtonDelegate != null){
			_nextButtonDelegate.OnClickEvent -= _HandleNextClick;
		}
	}
	
	private void _PreviousWorld(){
		if(Singleton<WorldManager>.Instance.hasPreviousWorld){
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.PREV_WORLD));
		}
	}

	private void _NextWorld(){
		if(Singleton<WorldManager>.Instance.hasNextWorld){
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.NEXT_WORLD));
		}
	}

	private void _UpdateButtons(bool instant){
		World selectedWorld = Singleton<WorldManager>.Instance.currentWorld;
		// True while a world is unlocked but its unlock animation has not been shown yet; both
		// buttons stay hidden then.
		bool worldUnlockShown = selectedWorld.unlocked && !selectedWorld.unlockShown;

		// Prev button
		if(_prevButton != null){
			if(Singleton<WorldManager>.Instance.hasPreviousWorld && !worldUnlockShown){
				// A button already shown and at rest is left alone; otherwise it is snapped to its
				// hide position and moved to show, which slides it in unless instant is true.
				if(!_prevButton.activeSelf || !_prevButtonShow.atTargetPos){
					_prevButton.SetActive(true);
					_prevButtonHide.Move(true);	// Move instantly to hide position
					_prevButtonShow.Move(instant);
				}
			} else {
				// Hidden at once, without animation.
				_prevButton.SetActive(false);
			}
		}

		// Next button
		if(_nextButton != null){
			if(Singleton<WorldManager>.Instance.hasNextWorld && !worldUnlockShown){
				if(!_nextButton.activeSelf || !_nextButtonShow.atTargetPos){ 
					_nextButton.SetActive(true);
					_nextButtonHide.Move(true);	// Move instantly to hide position
					_nextButtonShow.Move(instant);
				}
			} else {
				_nextButton.SetActive(false);
			}
		}
	}
	
	private void _HandleWorldSelected(BaseEvent evt){
		if(Singleton<StateManager>.Instance.state != "MAIN") return;

		_UpdateButtons(true);
	}

	private void _HandleStateChange(BaseEvent evt){
		if(Singleton<StateManager>.Instance.state != "MAIN") return;

		_UpdateButtons(false);
	}

	private void _HandlePrevClick(BaseEvent evt){
		_PreviousWorld();
	}

	private void _HandleNextClick(BaseEvent evt){
		_NextWorld();
	}


}
