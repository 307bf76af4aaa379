/*
 * Shows completed missions one at a time as a sliding banner. Each completion is queued; when
 * nothing is showing, the oldest mission's name goes on the label and the object slides to local y
 * 0. When that slide ends, a flash animation is reset and shown. After 0.3 seconds the banner
 * waits one more second and slides back to y 92, and only once it is hidden does the next queued
 * mission start. The _showing flag links these iTween and Invoke callbacks so banners never
 * overlap, and any "PAUSE" state hides the whole object.
 */
using UnityEngine;
using System.Collections;

public class AchievementNotification : MonoBehaviour {
	
	/// <summary>
	/// Missions are added at the end and taken from index 0, so they show in completion order.
	/// </summary>
	private ArrayList _missions;
	private bool _showing;
	
	private UILabel _label;
	
	private UISpriteAnimation _sprite;
	
	/// <summary>
	/// Local y of the hidden position; the shown position is y 0.
	/// </summary>
	private static int _HEIGHT = 92;
	
	//================================================================================================================
	// INHERITED FUNCTIONS ---------------------------------------------------------------------------------------
	
	void Start() {
		Singleton<EventManager>.Instance.AddEventListener(MissionEvent.COMPLETED, _HandleMissionCompleted);
		Singleton<EventManager>.Instance.AddEventListener(StateEvent.CHANGE, _HandleStateChange);
		
		_missions = new ArrayList();
		
		_label = gameObject.GetComponentInChildren<UILabel>();
		_sprite = GetComponentInChildren<UISpriteAnimation>();
	}
	
	void OnDestroy() {
		// Listeners are removed only if the event manager still exists.
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(MissionEvent.COMPLETED, _HandleMissionCompleted);
			Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE, _HandleStateChange);
		}
	}
	
	//================================================================================================================
	// EVENT HANDLERS ---------------------------------------------------------------------------------------------
	
	private void _HandleMissionCompleted(BaseEvent evt) {
		Mission mission = (Mission)evt.data;
		
		_missions.Add(mission);
		_ShowNextMission();
	}
	
	//================================================================================================================
	// SHOWING/HIDING ---------------------------------------------------------------------------------------------
	
	private void _ShowNextMission() {
		// Check if we are already showing something, or have nothing to show
		if(_showing) {
			// A completion that arrives mid-display stays queued until _HandleHidden calls back
			// here.
			return;
		}
		
		if(_missions.Count == 0) {
			return;
		}
		
		_showing = true;
		
		// Get the next mission's data
		Mission mission = (Mission)_missions[0];
		_missions.Remove(mission);
		
		// Hide whilst sliding in
		_sprite.gameObject.SetActive(false);
			
		// Update the label
		_label.text = mission.GetName();
	
		// Slide into view
		Hashtable moveArgs = new Hashtable();
		moveArgs.Add("time", 0.6f);
		moveArgs.Add("islocal", true);
		moveArgs.Add("y", 0);
		// iTween calls back by method name on this object, so _HandleShown must keep that exact
		// spelling.
		moveArgs.Add("oncomplete", "_HandleShown");
		moveArgs.Add("oncompletetarget", gameObject);
		
		iTween.MoveTo(gameObject, moveArgs);
	}
	
	//================================================================================================================
	// MOVE-IN ANIMATION OVER -------------------------------------------------------------------------------------
	
	private void _HandleShown() {
		// Show flash animation
		_sprite.Reset();
		_sprite.gameObject.SetActive(true);
		
		// Invoke is also by name. The 0.3 seconds gives the flash time to play before the hide
		// tween is scheduled.
		Invoke("_HandleAnimationCompleted", 0.3f);
		
		Singleton<EventManager>.Instance.DispatchEvent(new MissionEvent(MissionEvent.SHOW_COMPLETED_CHECK));
	}
	
	//================================================================================================================
	// FLASH ANIMATION OVER ---------------------------------------------------------------------------------------
	
	private void _HandleAnimationCompleted() {
		// Wait for awhile
		Hashtable moveArgs = new Hashtable();
		moveArgs.Add("time", 0.6f);
		// Each mission takes 0.6 + 0.3 + 1.0 + 0.6 = 2.5 seconds from slide-in to hidden.
		moveArgs.Add("delay", 1.0f);
		moveArgs.Add("islocal", true);
		moveArgs.Add("y", _HEIGHT);
		moveArgs.Add("oncomplete", "_HandleHidden");
		moveArgs.Add("oncompletetarget", gameObject);
		
		iTween.MoveTo(gameObject, moveArgs);
	}
	
	//================================================================================================================
	// HIDING COMPLETE --------------------------------------------------------------------------------------------
	
	private void _HandleHidden() {
		_showing = false;
			
		_ShowNextMission();
	}
	
	//================================================================================================================
	// PAUSING STATE ----------------------------------------------------------------------------------------------
	
	private void _HandleStateChange(BaseEvent evt) {
		string newState = (evt as StateEvent).stateName;
		
		if(newState == "PAUSE") {
			gameObject.SetActive(false);
		} else {
			// Any state other than "PAUSE" shows the object again.
			gameObject.SetActive(true);
		}
	}
}
