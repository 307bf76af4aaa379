/*
 * Title-screen state. It plays menu music, listens for gestures, and opens the quality popup once.
 * Two seconds after Enable, a start message slides in, drifts for 3.24 seconds and slides out, and
 * it repeats about 3.48 seconds later for as long as the state is START. A tap chooses the next
 * state.
 */
using UnityEngine;

public class StartStateController : BaseStateController
{
	const float _MESSAGE_START_DELAY_TIME	= 2.0F;
	/// <summary>
	/// 6.9538 / 2 gives a pause of about 3.477 seconds between repeats.
	/// </summary>
	const float _MESSAGE_DELAY_TIME			= 6.95380F / 2;
	const float _MESSAGE_DRIFT_TIME			= 3.24F;
	
	DriftingMessagePanel	_messagePanel;
	
	public override void Enable(string prevStateName,
								object data = null)
	{
		
		Singleton<AudioManager>.Instance.PlayMusic("MUSIC_MENU", 1.0F);

		// Must be paired with the unsubscribe in Disable, or taps would keep changing state after
		// leaving START.
		FingerGestures.OnGestureEvent += _HandleGesture;
		
		base.Invoke("_ShowStartMessage",
					_MESSAGE_START_DELAY_TIME);
		
		Singleton<TutorialsManager>.Instance.UpdateCurrentTutorial(true);
		
		// The flag is set right away, and reset-stats keeps it, so this popup appears only once.
		if(Singleton<VarManager>.Instance.GetVar<bool>("QUALITY_POPUP_SHOWN") == false)
		{
			Singleton<PopupManager>.Instance.openPopup("SetQuality");
			Singleton<VarManager>.Instance.SetVar<bool>("QUALITY_POPUP_SHOWN", true);
		}
	}

	
	public override void Disable(string prevStateName)
	{
		CancelInvoke("_ShowStartMessage");
		
		if( _messagePanel != null ) {
			_messagePanel.StartMoveOut(gameObject, "_HandleLevelMessageMoveOutCompleted", 0.0F);
		}
		
		FingerGestures.OnGestureEvent -= _HandleGesture;
	}

	
	public override void UpdateController()
	{
	}
	
	
	void _InitStartMessage()
	{		
		GameObject rootObject =GameObject.Find("GameWorld");
		GameObject message = Singleton<ResourceManager>.Instance.InstantiateByName( "START_MESSAGE_PANEL", rootObject.transform.position, rootObject);
		
		// This starting x is replaced by -1.5 in _ShowStartMessage before the panel moves in.
		message.transform.localPosition = new Vector3(-16.5F, 14.0F, 7.0F);

		string line1Txt = Singleton<LanguageManager>.Instance.GetById("START_TEXT_1");
		string line2Txt = Singleton<LanguageManager>.Instance.GetById("START_TEXT_2");			
		
		_messagePanel = message.GetComponent<DriftingMessagePanel>();
		_messagePanel.SetMessages(line1Txt, line2Txt);
		_messagePanel.inMenu = true;
	}	
		
	void _CleanupStartMessage()
	{
		if( _messagePanel != null ) {
			Destroy(_messagePanel.gameObject);
		}
	}

	void _ShowStartMessage() {

		_InitStartMessage();
		
		if( _messagePanel != null ) {		
			
			_messagePanel.gameObject.transform.localPosition =new Vector3(-1.5F, 14.0F, 7.0F);
			_messagePanel.StartMoveIn(gameObject, "_HandleLevelMessageMoveInCompleted", 0.0F);
		}
	}
	
	void _HandleGesture(Gesture gesture)
	{
		// Taps are ignored while any popup is open. Pending missions lead to MISSION_UPDATE. An
		// unfinished controls tutorial or a user who is not returning leads to INTRO, unless
		// tutorials are disabled for debug. Otherwise the state goes to MAIN.
		if( gesture is TapGesture )
		{
			if(Singleton<PopupManager>.Instance.openPopupCount != 0)
			{
				
				return;
			}
			if(Singleton<MissionManager>.Instance.hasMissionsToFinish)
			{
				Singleton<StateManager>.Instance.ChangeState("MISSION_UPDATE", "MAIN");
			}
			else if(Singleton<VarManager>.Instance.GetVar<bool>("TUTORIAL_CONTROLS")==false || Singleton<VarManager>.Instance.GetVar<bool>("RETURNING_USER")==false)
			{
				if(!Singleton<SettingsManager>.Instance.debugDisableTutorials)
				{
					Singleton<StateManager>.Instance.state = "INTRO";
				}
				else
				{
					Singleton<StateManager>.Instance.state = "MAIN";
				}
			}
			else
			{
				Singleton<StateManager>.Instance.state = "MAIN";
			}
			
		}
	}

	void _HandleLevelMessageMoveInCompleted()
	{
		if( _messagePanel != null ) {
			_messagePanel.drifting = true;
			_messagePanel.StartMoveOut(gameObject, "_HandleLevelMessageMoveOutCompleted", _MESSAGE_DRIFT_TIME);
		}
	}

	/// <summary>
	/// Destroys the panel, then schedules the next message only if the state is still START, so
	/// leaving the state ends the cycle.
	/// </summary>
	void _HandleLevelMessageMoveOutCompleted()
	{
		if( _messagePanel != null ) {
			_CleanupStartMessage();

			if( Singleton<StateManager>.Instance.state == "START" )
				Invoke("_ShowStartMessage", _MESSAGE_DELAY_TIME);
		}
	}	
}
