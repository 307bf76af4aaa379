/*
 * Shows the consumables panel when a game starts and hides it on the first brick placed, dropped
 * or discarded, or when the game ends or is over. The brick listeners are added only at game start
 * and removed by whichever hide comes first, so only the first brick of each game matters. A game
 * that starts during an active tutorial skips the show but still registers the brick listeners.
 */
using UnityEngine;
using System.Collections;

public class ConsumablesPanel : MonoBehaviour {
	
	/// <summary>
	/// Local x targets: -200 is out of view to the left and 0 is in place.
	/// </summary>
	private const int 	HIDDEN_X = -200,
						SHOWN_X = 0;
	
	// Use this for initialization
	void Start () 
	{
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.START_GAME, new DelegateEventHandler( _HandleGameStart ) );
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.GAME_OVER, new DelegateEventHandler( _HandleEndGame ) );
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.END_GAME, new DelegateEventHandler( _HandleEndGame ) );
	}
	
	void OnDestroy()
	{
		if ( Singleton<EventManager>.exists )
		{
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.START_GAME, new DelegateEventHandler( _HandleGameStart ) );
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.GAME_OVER, new DelegateEventHandler( _HandleEndGame ) );
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.END_GAME, new DelegateEventHandler( _HandleEndGame ) );
			// The brick listeners can still be registered here if the object is destroyed mid-game
			// before any brick event.
			_RemoveBrickEventListeners();
		}
	}
	
	void _RemoveBrickEventListeners()
	{
		if ( Singleton<EventManager>.exists )
		{
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.BRICK_PLACED, new DelegateEventHandler( _HandleBrickSpawned ) );
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.BRICK_DROPPED, new DelegateEventHandler( _HandleBrickSpawned ) );
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.BRICK_DISCARDED, new DelegateEventHandler( _HandleBrickSpawned ) );
		}
	}
	
	void _HandleGameStart( BaseEvent evt )
	{
		if ( !Singleton<TutorialsManager>.Instance.hasActiveTutorial )
		{
			_Show( false );
		}
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.BRICK_PLACED, new DelegateEventHandler( _HandleBrickSpawned ) );
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.BRICK_DROPPED, new DelegateEventHandler( _HandleBrickSpawned ) );
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.BRICK_DISCARDED, new DelegateEventHandler( _HandleBrickSpawned ) );
	}
	
	void _HandleEndGame( BaseEvent evt )
	{
		_Hide( false );
		_RemoveBrickEventListeners();
	}
	
	/// <summary>
	/// Hides after the first brick event and unsubscribes, so later bricks do nothing until the
	/// next START_GAME.
	/// </summary>
	void _HandleBrickSpawned( BaseEvent evt )
	{
		_Hide( false );
		_RemoveBrickEventListeners();
	}
	
	void _Hide( bool instant = false )
	{
		Hashtable args = new Hashtable();
		// With instant the tween has zero length; otherwise it slides over 0.2 seconds.
		args.Add( "time", instant ? 0f : 0.2f );
		args.Add( "islocal", true );
		args.Add( "x", HIDDEN_X );
		iTween.MoveTo( gameObject, args );
	}
	
	void _Show( bool instant = false )
	{
		Hashtable args = new Hashtable();
		args.Add( "time", instant ? 0f : 0.2f );
		args.Add( "islocal", true );
		args.Add( "x", SHOWN_X );
		iTween.MoveTo( gameObject, args );
	}
}
