/*
 * Animates a two-line message panel in from one side, lets it drift slowly right, and animates it
 * out further right. StartMoveIn slides the content to local zero. StartMoveOut stops any running
 * tween, slides the content 15 units right and marks it hidden, so the next StartMoveIn enters
 * from the right rather than the left. The start callbacks of both tweens dispatch show or hide
 * effect events, using the menu variants when inMenu is set, and the move-out start also stops the
 * drift.
 */
using UnityEngine;
using System.Collections;

public class DriftingMessagePanel : MonoBehaviour {
	
	/// <summary>
	/// Offset of the content from its rest position when it is off its mark. Because the value is
	/// negative, adding it moves the content left and subtracting it moves it right.
	/// </summary>
	private const float _OFFSET_X_HIDDEN = -15f;
	
	// ------------------------------------------------------------------------
	// PUBLIC PROPERTIES
	// ------------------------------------------------------------------------
	public UILabel message1Label;
	public UILabel message2Label;
	
	/// <summary>
	/// Set by StartMoveOut and cleared by StartMoveIn; it picks the side the next move-in starts
	/// from.
	/// </summary>
	private bool _hidden = false;
	private bool _drifting = false;
	/// <summary>
	/// Rest position of the content, which StartMoveIn always sets to the zero vector.
	/// </summary>
	private Vector3 _originalTargetPosition;
	
	private bool _inMenu = false;
	public bool inMenu
	{
		set{ _inMenu = value;}
	}
	
	// The content to move in and out.
	public GameObject content;
	
	// A custom value for the time the MoveIn will take.
	public float moveInTime = 0.4f;
	
	// A custom value for the time the MoveOut will take.
	public float moveOutTime = 0.3f;
	
	// ------------------------------------------------------------------------
	// METHODS -- PRIVATE
	// ------------------------------------------------------------------------
	
	void Awake()
	{
	}
	
	void Update()
	{
		// World-space drift of 0.5 units per second to the right, switched on from outside through
		// the drifting property.
		if( _drifting )
		{
			Vector3 targetPosition = content.transform.position;
			targetPosition.x += 0.5f * Time.deltaTime;
			content.transform.position = targetPosition;
		}
	}
	
	void OnDestroy()
	{
		iTween.Stop( content );
	}
	
	public void SetMessages( string text1, string text2 )
	{
		message1Label.text = text1;
		message2Label.text = text2;
	}
	
	public void StartMoveIn( GameObject onCompleteTarget, string onCompleteMethodName, float delay = 0 )
	{
		// The rest target is the local origin. For example, the first call starts the content at x
		// -15 and tweens it to 0, while a call after a move-out starts it at +15.
		Vector3 originalTargetPosition = new Vector3();
		_originalTargetPosition = originalTargetPosition;
		Vector3 origin = originalTargetPosition;
		
		if( !_hidden )
		{
			origin.x += _OFFSET_X_HIDDEN;
			content.transform.localPosition = origin;
		}
		else
		{
			origin.x -= _OFFSET_X_HIDDEN;
			content.transform.localPosition = origin;
		}
		
		content.SetActive( true );
		
		Hashtable args = new Hashtable();
		args.Add( "islocal", true );
		args.Add( "position", originalTargetPosition );
		args.Add( "time", moveInTime );
		args.Add( "delay", delay );
		args.Add( "easeType", "easeInOutQuad" );	
		// The onstart handler is on this panel, while the completion callback goes to the caller's
		// object and method.
		args.Add( "onstart", "_HandleMoveInStarted" );
		args.Add( "onstarttarget", gameObject );
		args.Add( "oncomplete", onCompleteMethodName );
		args.Add( "oncompleteTarget", onCompleteTarget );
		iTween.MoveTo( content, args );
		
		_hidden = false;
	}
	
	private void _HandleMoveInStarted()
	{
		if( _inMenu )
		{
			Singleton<EventManager>.Instance.DispatchEvent ( new EffectEvent ( EffectEvent.SHOW_DRIFTING_MESSAGE_IN_MENU ) );	
		}
		else
		{
			Singleton<EventManager>.Instance.DispatchEvent ( new EffectEvent ( EffectEvent.SHOW_DRIFTING_MESSAGE ) );	
		}
	}
	
	public void StartMoveOut( GameObject onCompleteTarget = null, string onCompleteMethodName = null, float delay = 0 )
	{
		iTween.Stop( content );
		
		Vector3 position = content.transform.localPosition;
		Vector3 target = position;
		
		// Content that never reached its rest point still leaves from at least the rest x; for
		// example, x -4 becomes 0, and the target is then 15.
		if( target.x < _originalTargetPosition.x )
		{
			target.x = _originalTargetPosition.x;
		}
		target.x -= _OFFSET_X_HIDDEN;
	
		Hashtable args = new Hashtable();
		args.Add( "islocal", true );
		args.Add( "position", target );
		args.Add( "time", moveOutTime );
		args.Add( "delay", delay );
		args.Add( "easeType", "easeInBack" );
		args.Add( "onstart", "_HandleMoveOutStart" );
		args.Add( "onstartTarget", gameObject );
		// The completion callback is attached only when both a target and a method name are given.
		if( onCompleteTarget != null && !string.IsNullOrEmpty( onCompleteMethodName ) )
		{
			args.Add( "oncompleteTarget", onCompleteTarget);	
			args.Add( "oncomplete", onCompleteMethodName);
		}
		
		iTween.MoveTo( content, args );
		
		_hidden = true;
	}
	
	public bool drifting
	{
		get{ return _drifting;}
		set{ _drifting = value;}
	}
	
	void _HandleMoveOutStart()
	{
		if( _inMenu )
		{
			Singleton<EventManager>.Instance.DispatchEvent ( new EffectEvent ( EffectEvent.HIDE_DRIFTING_MESSAGE_IN_MENU ) );
		}
		else
		{
			Singleton<EventManager>.Instance.DispatchEvent ( new EffectEvent ( EffectEvent.HIDE_DRIFTING_MESSAGE ) );
		}
		
		_drifting = false;
	}
}
