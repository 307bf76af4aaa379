/*
 * Runs the roof phase. Enable pauses brick spawning, disallows rotation, prepares the roof and
 * stops the music, then shows a message after 1 second and spawns the roof with a heavy shake
 * after 1.7 seconds. Once the roof is placed, the shake stops and the state moves to BASK 0.5
 * seconds later. Disable cancels all three timers, drops the listeners and sends the message out.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class RoofStateController : BaseStateController
{
	const float _MESSAGE_DELAY		= 1.0F;
	const float _ROOF_SPAWN_DELAY	= 1.7F;
	const float _MESSAGE_DRIFT_TIME = 1.7F;

	DriftingMessagePanel _messagePanel;

	bool _enabled;
	
	public override void Enable(string prevStateName,
								object data = null)
	{
		_enabled = true;
		
		Singleton<BrickManager>.Instance.PauseSpawn();
		Singleton<VarManager>.Instance.SetVar<int>("RotationAllowed", 0);
		Singleton<BrickManager>.Instance.PrepareRoofSpawn();
		Singleton<AudioManager>.Instance.StopMusic();
		
		// Both timers are cancelled in Disable if the state is left early.
		Invoke("_ShowMessage", _MESSAGE_DELAY);
		Invoke("_DoEnable", _ROOF_SPAWN_DELAY);	
	}
	
	void _DoEnable()
	{
		Singleton<BrickManager>.Instance.SpawnRoof();
		Singleton<EventManager>.Instance.DispatchEvent(new ShakeEvent(ShakeEvent.START_PERMANENT_HEAVY_SHAKE));			
		// These listeners are added only once the roof has spawned, not in Enable.
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ROOF_PLACED,	_handleRoofPlaced);
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.OPEN, _HandlePopupOpen);					
	}		
	

	public override void Disable(string prevStateName)
	{
		_enabled = false;
		if( Singleton<EventManager>.exists )
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ROOF_PLACED,	_handleRoofPlaced);
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.OPEN, _HandlePopupOpen);		
		}
		
		CancelInvoke("_ShowMessage");
		CancelInvoke("_DoEnable");
		CancelInvoke("_GotoNextState");

		if( _messagePanel != null ) {
			// Moves out with no delay; the completion handler destroys the panel.
			_messagePanel.StartMoveOut(gameObject, "_HandleMessageMoveOutCompleted", 0.0F);
		}
	}	
	
	void _handleRoofPlaced(BaseEvent evt)
	{
		// Unsubscribing first means a second ROOF_PLACED cannot schedule another change to BASK.
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ROOF_PLACED,	_handleRoofPlaced);
		Singleton<EventManager>.Instance.DispatchEvent(new ShakeEvent(ShakeEvent.STOP_CURRENT_SHAKE));	
		
		Invoke("_GotoNextState", 0.5F);
	}
	
	void _GotoNextState()
	{
		Singleton<StateManager>.Instance.state = "BASK";
	}

	void _ShowMessage()
	{
		GameObject rootObject = GameObject.Find("GameWorld");
		GameObject message = Singleton<ResourceManager>.Instance.InstantiateByName("DRIFTING_MESSAGE_PANEL", rootObject.transform.position, rootObject);
		
		// The message sits 19 units above the camera height; for example, a camera height of 10
		// puts it at y 29, z 8.
		float height = Singleton<VarManager>.Instance.GetVar<float>("CameraHeight") + 19.0F;
		message.transform.localPosition = new Vector3(0.0F, height, 8.0F);
				
		string line1Txt = Singleton<LanguageManager>.Instance.GetById("FINISH_YOUR");
		string line2Txt = Singleton<LanguageManager>.Instance.GetById("TOWER");					
		
		_messagePanel = message.GetComponent<DriftingMessagePanel>();
		_messagePanel.SetMessages(line1Txt, line2Txt);
		_messagePanel.StartMoveIn(gameObject, "_HandleMessageMoveInCompleted",0.0F);
	}
	
	protected virtual void _HandleMessageMoveInCompleted()
	{
		// If Disable ran during the move-in, it has already started the move-out, so this handler
		// does nothing.
		if( _enabled == false )
			return;
		
		_messagePanel.drifting = true;
		_messagePanel.StartMoveOut(gameObject, "_HandleMessageMoveOutCompleted", _MESSAGE_DRIFT_TIME);
	}

	protected virtual void _HandleMessageMoveOutCompleted()
	{
		if( _messagePanel != null ) {
			Destroy(_messagePanel.gameObject);
		}
	}	
	
	void _HandlePopupOpen(BaseEvent evt)
	{
		// Opening a popup pauses through GameManager.paused, which also halts the Invoke timers.
		Singleton<GameManager>.Instance.paused = true;		
	}
}
