/*
 * Drives the mana meter. SetMana records the old and new values and tweens a masked level to a
 * height in proportion to mana over the MaxMana var. The fill is tinted green for a gain or red
 * for a loss until the label's pop-back tween finishes. Gains wait half a second, while losses
 * apply at once. Every frame scrolls a fill sprite and pulses the depleted background, which is
 * shown for 1.5 seconds when mana reaches zero or a USE_DEPLETED_MANA event arrives.
 */
using UnityEngine;
using System.Collections;

public class ManaMeterController : MonoBehaviour {
	
	private const string FILL_NEUTRAL_SPRITE = "gph_HUD_mana_fill_purple";
	private const string FILL_ADD_SPRITE = "gph_HUD_mana_fill_green";
	private const string FILL_REMOVE_SPRITE = "gph_HUD_mana_fill_red";
	/// <summary>
	/// Local y of the level when mana is empty; full mana sits at 0.
	/// </summary>
	private const int EMPTY_Y = -135;
	
	private GameObject _manaFill01;
	private GameObject _manaLevel;
	private GameObject _manaLabel;
	private GameObject _backgroundActive;
	private GameObject _backgroundDepleted;
	
	private int _mana;
	private int _previousMana;
	
	private float _blinkTime;
	/// <summary>
	/// Units the fill sprite scrolls per frame, not per second.
	/// </summary>
	private float _xMovement = 3f;
	
	// Use this for initialization
	void Start () 
	{
		_manaLevel = ZentaVel.FindChildByName( gameObject, "ManaMask/ManaLevel" );
		_manaLabel = ZentaVel.FindChildByName( gameObject, "ManaMask/ManaLabel" );
		_backgroundActive = ZentaVel.FindChildByName( gameObject, "BackgroundActive" );
		_backgroundActive.SetActive(false );
		_backgroundDepleted = ZentaVel.FindChildByName( gameObject, "BackgroundDepleted" );
		_backgroundDepleted.SetActive(false );
		
		GameObject container = ZentaVel.FindChildByName( _manaLevel, "ManaFillContainer" );
		_manaFill01 = NGUITools.AddChild( container, Singleton<ResourceManager>.Instance.GetByName( "MANA_FILL" ) );
		_manaFill01.gameObject.transform.localPosition = new Vector3( -256, -15, 0 );
		
		Singleton<EventManager>.Instance.AddEventListener( GameEvent.USE_DEPLETED_MANA, new DelegateEventHandler( _FlashDepleted ) );
	}
	
	void OnDestroy()
	{
		CancelInvoke();
		if ( Singleton<EventManager>.exists )
		{
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.USE_DEPLETED_MANA, new DelegateEventHandler( _FlashDepleted ) );
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		Vector3 lp 					= _manaFill01.transform.localPosition;
		lp.x						+= _xMovement;
		
		// Alpha follows (sin(t - π/2) + 1) / 2, so it starts at 0 when _blinkTime is reset. It
		// peaks at 1 when t reaches π, about 0.16 seconds later at 20 radians per second.
		_blinkTime 					+= Time.deltaTime * 20;
		_backgroundDepleted.GetComponent<UISprite>().alpha = ( Mathf.Sin( _blinkTime - Mathf.PI/2f ) + 1f ) / 2f;
		
		// The fill wraps across a 512-unit span, so it scrolls endlessly; for example, x 257
		// becomes -255.
		if( lp.x > 256 )
		{
			lp.x 					-= 512;
		}
		
		_manaFill01.transform.localPosition = lp;
	}
	
	public void SetMana( int mana )
	{
		_backgroundDepleted.SetActive(false);
		_previousMana 	= _mana;
		
		_mana 			= mana;
		
		// Any pending delayed update is dropped, so only the latest value animates.
		CancelInvoke( "_UpdateManaMeter" );
			
		// For example, going from 10 to 15 waits 0.5 seconds, while going from 15 to 10, or no
		// change, updates now.
		if( _mana > _previousMana )
		{
			Invoke( "_UpdateManaMeter", 0.5f );	
		}
		
		else
		{
			_UpdateManaMeter();
		}
	}
	
	private void _UpdateManaMeter()
	{
		// When the values are equal, the current sprite is kept.
		if( _mana > _previousMana )
		{
			_manaFill01.GetComponent<UISprite>().spriteName = FILL_ADD_SPRITE;
		}
		
		if( _mana < _previousMana )
		{
			_manaFill01.GetComponent<UISprite>().spriteName = FILL_REMOVE_SPRITE;
		}
		
		// The float casts avoid integer division; for example, 25 of 100 gives 0.25 and a y of
		// 0.75 × -135 = -101.25.
		float percentage = (float)_mana / (float)Singleton<VarManager>.Instance.GetVar<int>("MaxMana");
		
		float newYPosFill = (1f - percentage) * EMPTY_Y;

		// Movement
		Hashtable hash = new Hashtable();
	 	hash.Add( "y", newYPosFill );
		hash.Add( "islocal", true );
		hash.Add( "easetype", "easeOutQuad" );
		hash.Add( "time", 1f );
		iTween.MoveTo( _manaLevel, hash );
		
		// Background ON
		_backgroundActive.SetActive(true);
		
		// Scale
		_manaLabel.transform.localScale = new Vector3( 1.4f, 1.4f, 1f );
		hash = new Hashtable();
		hash.Add( "scale", new Vector3( 1f, 1f, 1f ) );
		hash.Add( "time", 0.2f );
		hash.Add( "delay", 0.4f );
		hash.Add( "islocal", true );
		hash.Add( "oncompletetarget", gameObject );
		hash.Add( "oncomplete", "_HandleManaUpdateComplete" );
		// The label pops to 1.4 scale and shrinks back over 0.2 seconds after a 0.4-second delay;
		// completion resets the tint and the active background.
		iTween.ScaleTo( _manaLabel, hash );
	}
	
	void _HandleManaUpdateComplete()
	{
		_manaFill01.GetComponent<UISprite>().spriteName = FILL_NEUTRAL_SPRITE;
		_backgroundActive.SetActive(false);
		
		if( _mana == 0 )
		{
			_FlashDepleted();
		}
	}
	
	private void _FlashDepleted( BaseEvent evt = null )
	{	
		_backgroundDepleted.SetActive(true);
		_blinkTime = 0f;
		
		CancelInvoke( "_HideDepletedBackground" );
		Invoke( "_HideDepletedBackground", 1.5f );
		
		// The effect event fires only in the GAME state, though the flash shows in any state.
		if( Singleton<StateManager>.Instance.state == "GAME" )
		{
			Singleton<EventManager>.Instance.DispatchEvent( new EffectEvent ( EffectEvent.MANA_DEPLETED ) );
		}
	}
	
	private void _HideDepletedBackground()
	{
		_backgroundDepleted.SetActive(false);
	}
}
