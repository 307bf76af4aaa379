/*
 * Dims the button background to half alpha while the Mana var is zero or less and shows it fully
 * otherwise. It rechecks on every "Mana" event and once in Start, so the look is right before any
 * event arrives.
 */
using UnityEngine;

public class PowerUpButton : MonoBehaviour 
{
	private const float _DISABLED_ALPHA = 0.5f;
	
	private UISprite _background;
	
	void Start()
	{
		_background		= ZentaVel.FindChildByName ( gameObject, "Background" ).GetComponent<UISprite>();
		
		Singleton<EventManager>.Instance.AddEventListener( "Mana", new DelegateEventHandler( _HandleManaChanged ) );
		_HandleManaChanged( null );
	}
	
	void OnDestroy()
	{
		if ( Singleton<EventManager>.exists )
		{
			Singleton<EventManager>.Instance.RemoveEventListener( "Mana", new DelegateEventHandler( _HandleManaChanged ) );
		}
	}
	
	void _HandleManaChanged( BaseEvent evt )
	{
		if( Singleton<VarManager>.Instance.GetVar<int>("Mana") <= 0 )
		{
			_SetAlphaValues( _DISABLED_ALPHA );
		}
		else if( Singleton<VarManager>.Instance.GetVar<int>("Mana") > 0 )
		{
			_SetAlphaValues( 1 );
		}
	}
	
	void _SetAlphaValues( float alphaValue )
	{
		_background.alpha = alphaValue;
	}
}
