/*
 * Slides this panel along local x as the game state changes. It subscribes in Awake, snaps out of
 * view at once for the START, MAIN and INTRO states and slides in over 0.2 seconds for GAME; any
 * other state name leaves it where it is. Hide and Show differ only in the target x.
 */
using UnityEngine;
using System.Collections;

public class BoostButtonsPanel : MonoBehaviour {
	
	/// <summary>
	/// Local x tween targets: 100 puts the panel out of view and -65 puts it in view.
	/// </summary>
	private const int HIDDEN_X = 100, SHOWN_X = -65;
	
	// Use this for initialization
	void Awake () 
	{
		Singleton<EventManager>.Instance.AddEventListener( StateEvent.CHANGE, new DelegateEventHandler( _HandleStateChange ) );
	}
	
	void Start () 
	{
	}
	
	void OnDestroy()
	{
		if ( Singleton<EventManager>.exists )
		{
			Singleton<EventManager>.Instance.RemoveEventListener( StateEvent.CHANGE, new DelegateEventHandler( _HandleStateChange ) );
		}
	}
	
	void Update () 
	{
		
	}
	
	void _HandleStateChange( BaseEvent evt )
	{
		string stateName = (evt as StateEvent).stateName;
		
		switch ( stateName )
		{
		case "START":
		case "MAIN":
		case "INTRO":
			Hide( true );
			break;
		case "GAME":
			Show( false );
			break;
		}
	}
	
	void Hide( bool instant = false )
	{ 
		Hashtable args = new Hashtable();
		args.Add( "time", instant ? 0f : 0.2f );
		args.Add( "islocal", true );
		args.Add( "x", HIDDEN_X );
		
		iTween.MoveTo( gameObject, args );
	}
	
	void Show( bool instant = false )
	{
		Hashtable args = new Hashtable();
		args.Add( "time", instant ? 0f : 0.2f );
		args.Add( "islocal", true );
		args.Add( "x", SHOWN_X );
		
		iTween.MoveTo( gameObject, args );
	}
}
