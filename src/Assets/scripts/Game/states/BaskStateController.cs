/*
 * Runs the end-of-run screen. Enable announces the game's end, builds the message panel off to the
 * left under the "Top" object and fills in the coins label. After 0.75 seconds, _StartEndSequence
 * moves the content in, counts the height label up from 0 with an iTween value tween, and starts a
 * character wave that keeps rescheduling itself. A share request takes a screenshot, or reuses one
 * already taken, then flashes and opens the Share popup; _sharing blocks NEXT until that popup
 * closes. NEXT closes the curtain, and once it is closed the game is reset and the state moves to
 * MISSION_UPDATE or MAIN.
 */
using UnityEngine;
using System.Collections;

public class BaskStateController : BaseStateController {
	#region consts
	/// <summary>
	/// Distance, in the parent's local units, that the message panel starts to the left;
	/// _StartEndSequence passes the same amount to _MoveUIElement for the content.
	/// </summary>
	const int X_OFFSET = 850;
	#endregion


	#region public vars
	#endregion


	#region fields and properties
	GameObject _msg;
	GameObject _coinsEarnedLabel;
	GameObject _towerHeightLabel;

	// Check if sharing just so that we don't bing back on to BASK when swishing to next world
	bool _sharing;

	/// <summary>
	/// Set once a screenshot has been saved during this visit, so a later share reuses
	/// ScreenshotManager's file path instead of taking a new one; Enable clears it.
	/// </summary>
	bool _screenshotAvailable;

	/// <summary>
	/// Looked up in Enable and possibly absent, in which case every wave is skipped.
	/// </summary>
	FloatingCharacterPositioner _characterPositioner;

	/// <summary>
	/// Created by _ShowFlash and destroyed in Disable.
	/// </summary>
	GameObject _cameraFlash;
	#endregion


	#region methods

	public override void Enable(string prevStateName, object data=null) {
		// Both END_GAME and NORMAL_GAME_ENDED go out here; the pause state sends ABORT_GAME_ENDED
		// instead for a run that is quit or restarted.
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.END_GAME));
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.NORMAL_GAME_ENDED));
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.NEXT, _HandleNext);
		Singleton<EventManager>.Instance.AddEventListener(MenuEvent.SHARE_REQUEST, _HandleShareRequest);

		_zoomCamera.gameOver();

		_characterPositioner = (FloatingCharacterPositioner)FindObjectOfType(typeof(FloatingCharacterPositioner));

		_msg = Singleton<ResourceManager>.Instance.InstantiateByName("BASK_MESSAGE");
		_msg.transform.parent = GameObject.Find("Top").transform;
		_msg.transform.localPosition = new Vector3(-X_OFFSET, 0, 0);
		_msg.transform.localScale = new Vector3(1, 1, 1);

		_coinsEarnedLabel = _msg.FindChildByName("Content/CoinsEarnedLabel");
		_coinsEarnedLabel.GetComponent<UILabel>().text = LanguageManager.Gets("YOUVE_EARNED_BASK") + " " + Singleton<VarManager>.Instance.GetVar<int>("CoinsEarned");
		_towerHeightLabel = _msg.FindChildByName("Content/TowerHeightLabel");
		// Starts at "0m!" because the count only begins after the 0.75 s Invoke plus the tween's
		// own 0.5 s delay.
		_towerHeightLabel.GetComponent<UILabel>().text = "0m!";

		_sharing = false;
		_screenshotAvailable = false;

		// Invoke calls by method name, so renaming _StartEndSequence silently stops the sequence;
		// Disable's CancelInvoke drops it if the state ends first.
		Invoke("_StartEndSequence", 0.75f);
	}

	private void _StartEndSequence() {
		_MoveUIElement(_msg.FindChildByName("Content"), X_OFFSET, 0);
		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.SHOW_DRIFTING_MESSAGE, null, 0));

		// tween from 0-MaxScore in time
		var hash = new Hashtable();
		// Values climb from 0 to the run's best height over one second after a 0.5 s delay, and
		// each step lands in _ScoreTweenUpdateCallBack.
		hash.Add("from", 0);
		hash.Add("to", Singleton<VarManager>.Instance.GetVar<float>("Score_MaxInGame"));
		hash.Add("time", 1);
		hash.Add("delay", 0.5f);

		hash.Add("onstarttarget", gameObject);
		// iTween finds these callbacks by name on gameObject, so the strings must match the
		// private methods below.
		hash.Add("onstart", "_ScoreTweenStartCallBack");

		hash.Add("onupdatetarget", gameObject);
		hash.Add("onupdate", "_ScoreTweenUpdateCallBack");

		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "_ScoreTweenCompleteCallBack");

		iTween.ValueTo(gameObject, hash);

		_CharacterWave();
	}

	private void _CharacterWave() {
		if(_characterPositioner) {
			var charAnim = _characterPositioner.gameObject.GetComponent<CharacterAnimator>();
			charAnim.Wave();
		}

		// Random.Range with ints excludes the upper bound, so the next wave comes after 6, 7 or 8
		// seconds; the chain runs until _OpenSharePopup or Disable cancels it.
		Invoke("_CharacterWave", (float)Random.Range(6,9));
	}

	#region iTween callbacks
	private void _ScoreTweenStartCallBack() {
		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.START_SCORE_LOOP, null, 0));
	}

	private void _ScoreTweenUpdateCallBack(int newValue) {
		// Each tween step rewrites the label, e.g. 42 becomes "42m!".
		_towerHeightLabel.GetComponent<UILabel>().text = (newValue + "m!");
	}

	/// <summary>
	/// Runs once the count reaches the final height: stars play, the score loop effect stops and
	/// the menu music starts.
	/// </summary>
	private void _ScoreTweenCompleteCallBack() {
		_msg.FindChildByName("Content/StarParticle").GetComponent<ParticleSystem>().Play();
		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.STOP_SCORE_LOOP, null, 0));
		Singleton<AudioManager>.Instance.PlayMusic("MUSIC_MENU");
	}
	#endregion


	public override void Disable(string prevStateName) {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.NEXT, _HandleNext);
			Singleton<EventManager>.Instance.RemoveEventListener(MenuEvent.SHARE_REQUEST, _HandleShareRequest);

			// These two listeners are only added partway through the state, by _OpenSharePopup and
			// _HandleNext, so they are removed here as well in case the state ends while they are
			// pending.
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSED, _HandlePopupClosed);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CURTAIN_CLOSED, _HandleCurtainClosed);
		}

		if(_characterPositioner) {
			_characterPositioner = null;
		}

		if(_msg != null) {
			Destroy(_msg);
			_msg = null;
		}

		if(_cameraFlash != null) {
			Destroy(_cameraFlash);
			_cameraFlash = null;
		}

		Singleton<ScreenshotManager>.Instance.CleanUpScreenshot();

		// Cancels every pending Invoke on this behaviour, which ends the wave loop and any pending
		// _OpenSharePopup or _StartEndSequence.
		CancelInvoke();
	}

	private void _HandleNext(BaseEvent evt) {
		// Don't allo to swish to the next world while sharing
		if(_sharing) {
			return;
		}

		// The listener is added just before CLOSE_CURTAIN so that the reset and state change only
		// run once the curtain covers the screen.
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.CURTAIN_CLOSED, _HandleCurtainClosed);
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.CLOSE_CURTAIN));
	}

	private void _HandleCurtainClosed(BaseEvent evt) {
		// Removed on the first call so one curtain closing triggers a single reset and state
		// change.
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CURTAIN_CLOSED, _HandleCurtainClosed);
		
		_Reset();
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.RESET_GAME));
		// Unfinished missions send the player to MISSION_UPDATE first; otherwise the game goes
		// straight back to the world menu.
		if(Singleton<MissionManager>.Instance.hasMissionsToFinish) {
			Singleton<StateManager>.Instance.state = "MISSION_UPDATE";
		} else {
			Singleton<StateManager>.Instance.state = "MAIN";
		}
	}

	private void _TakeScreenshot(System.Action<string> screenshotSavedHandler) {

		if(_characterPositioner) {
			var charAnim = _characterPositioner.gameObject.GetComponent<CharacterAnimator>();
			charAnim.Wave();
		}

		// The handler is subscribed before TakeScreenshot so it is in place when the save is
		// reported.
		Singleton<ScreenshotManager>.Instance.screenshotSaved += screenshotSavedHandler;
		Singleton<ScreenshotManager>.Instance.TakeScreenshot(string.Empty);
	}

	private void _HandleScreenshotTaken(string filePath) {
		// Unsubscribes so later screenshots do not reopen the popup; when reached directly with a
		// reused path, the handler was never subscribed and this removal does nothing.
		Singleton<ScreenshotManager>.Instance.screenshotSaved -= _HandleScreenshotTaken;
		_screenshotAvailable = true;
		_ShowFlash();
		// The 0.8 s gap lets the flash play before the popup covers the screen.
		Invoke("_OpenSharePopup", 0.8f);
	}

	private void _HandleShareRequest(BaseEvent evt) {
		// Only reacts while BASK is the current state.
		if(Singleton<StateManager>.Instance.state != "BASK") return;

		// _sharing stays true until the Share popup closes, so repeated requests in between are
		// ignored.
		if (!_sharing) {
			_sharing = true;
			if(_screenshotAvailable) {
				_HandleScreenshotTaken(Singleton<ScreenshotManager>.Instance.screenshotFilePath);
			} else {
				_TakeScreenshot(_HandleScreenshotTaken);
			}
		}		
	}

	private void _OpenSharePopup() {
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.CLOSED, _HandlePopupClosed);
		Singleton<PopupManager>.Instance.openPopup("Share");
		// Waving stops while the popup is up; _HandlePopupClosed restarts it.
		CancelInvoke("_CharacterWave");
	}

	private void _ShowFlash() {
		GameObject center = GameObject.Find("Center");
		_cameraFlash = Singleton<ResourceManager>.Instance.InstantiateByName("CAMERA_FLASH", Vector3.zero, center);

		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.PHOTO_FLASH, null, 0));
	}

	private void _HandlePopupClosed(BaseEvent evt) {
		_sharing = false;
		Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSED, _HandlePopupClosed);
		// Waving resumes after 3 to 6 seconds, but only when no popup is still open.
		if(Singleton<PopupManager>.Instance.openPopupCount==0) {
			Invoke("_CharacterWave", (float)Random.Range(3,7));
		}
	}

	private void _HandleShowGameCenter(BaseEvent evt) {
	}
	#endregion
}
