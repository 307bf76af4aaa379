/*
 * Button for one consumable booster. It shows the player's stack of the item, or the price with a
 * coin when the stack is empty. On release it uses one from the stack, or buys one and uses it
 * when the coins cover the price. Using it dispatches eventName, disables the button and runs its
 * Hide movement, and the button stays unusable until a state change into one of activeStates.
 * Start finds the shop item whose var name matches the stack var, and changes to the stack or
 * coins keep the enabled state, alpha and label current.
 */
using UnityEngine;
using System.Collections;

public class UIConsumableButton : MonoBehaviour {
	
	private const int 		_UNBUYABLE_BLINK_AMOUNT = 3;
	private const float 	_UNBUYABLE_BLINK_TIME = 0.12f;
	private const float 	_DISABLED_ALPHA = 0.5f;
	
	public string			eventName; // Event to dispatch when the user chooses to use this booster
	public StatePicker[] 	activeStates; // states in which this button should appear
	/// <summary>
	/// When true the button stays enabled without stack or coins, so a press plays the
	/// not-enough-coins blink instead of doing nothing.
	/// </summary>
	public bool				enableInsufficientCoins = false;
	
	public VarPicker		boostStackVarPicker = new VarPicker(); // The Var that holds the amount of items you can use
	private ConsumableShopItem _item;
	private GameObject 		_coin;
	private UILabel _label; // The label to display the stack, imposter in ShopPanel, and the coin above it;
	private UIWidget[]		_children; // All widgets in the multiple layers to change alpha values
	
	/// <summary>
	/// Cleared after a use and on entering a state outside activeStates; set again on entering one
	/// of them.
	/// </summary>
	private bool 			_perkAvailable = true; // can the perk be used at the moment
	
	// ---------------------------------------------------------------------
	// METHODS
	//----------------------------------------------------------------------
	void Start()
	{
		Singleton<EventManager>.Instance.AddEventListener( StateEvent.CHANGE, new DelegateEventHandler( _HandleStateChange ) );
		Singleton<EventManager>.Instance.AddEventListener( "Coins", new DelegateEventHandler( _HandleVarChanged ) );
		Singleton<EventManager>.Instance.AddEventListener( boostStackVarPicker.selected, new DelegateEventHandler( _HandleVarChanged ) );
		
		_coin 	= ZentaVel.FindChildByName ( gameObject, "Coin" );
		_label = ZentaVel.FindInChildrenByName<UILabel>( gameObject, "Label" );
		_children = GetComponentsInChildren<UIWidget>( true );
		
		// Get the corresponding shop item
		foreach( MenuGroup menuGroup in Singleton<MenuManager>.Instance.menuGroups )
		{
			foreach ( DataItem item in menuGroup.menuItems )
			{
				if( item is ConsumableShopItem )
				{
					ConsumableShopItem cItem = item as ConsumableShopItem;
					if ( cItem.varName == boostStackVarPicker.selected )
					{
						_item = cItem;
						// This break leaves only the inner loop; the check below stops the outer
						// one.
						break;
					}
				}
			}
			if ( _item != null )
			{
				break;
			}
		}
		
		// Runs once with no event so the label and enabled state are correct before any var
		// changes.
		_HandleVarChanged( null );
	}
	
	void OnDestroy()
	{
		if ( Singleton<EventManager>.exists )
		{
			Singleton<EventManager>.Instance.RemoveEventListener( StateEvent.CHANGE, new DelegateEventHandler( _HandleStateChange ) );
			Singleton<EventManager>.Instance.RemoveEventListener( boostStackVarPicker.selected, new DelegateEventHandler( _HandleVarChanged ) );
			Singleton<EventManager>.Instance.RemoveEventListener( "Coins", new DelegateEventHandler( _HandleVarChanged ) );
		}
	}
	
	private void OnPress( bool isPressed )
	{
		// Acts on release, not on press.
		if( !isPressed )
		{
			_Execute();
		}
	}
	
	private void _Execute()
	{
		if ( _perkAvailable )
		{
			if( Singleton<VarManager>.Instance.GetVar<int>( boostStackVarPicker.selected ) > 0 )
			{
				_UseItem();
			}
			else if( _item.GetPrice() <= Singleton<VarManager>.Instance.GetVar<int>( "Coins" ) )
			{
				// With an empty stack and enough coins, one press both buys and uses the item.
				_item.Buy();
				_UseItem();
				
			}
			else if ( enableInsufficientCoins )
			{
				_ShowUnbuyable();
			}
		}
	}
	
	private void _UseItem()
	{
		// Substract from the stack
		Singleton<VarManager>.Instance.AddToVar<int>( boostStackVarPicker.selected, -1 );
		// Blocks further uses until _HandleStateChange sees an active state.
		_perkAvailable = false;
		
		Singleton<EventManager>.Instance.DispatchEvent( new GameEvent( eventName ) );
		
		_MoveOut();
	}
	
	private void _MoveOut()
	{
		UIImageButton btn = (UIImageButton)gameObject.GetComponent( typeof( UIImageButton ) );
		btn.isEnabled = false;
		StateChangeMovement.MoveExternal( gameObject, "Hide" );
	}
	
	private void _MoveIn()
	{
		if( _perkAvailable )
		{
			enabled = true;
			UIImageButton btn = (UIImageButton)gameObject.GetComponent( typeof( UIImageButton ) );
			btn.isEnabled = true;
		}
	}
	
	private void _SetAlphaValues( float alphaValue )
	{
		foreach( UIWidget widget in _children )
		{
			widget.alpha = alphaValue;
		}
	}
	
	private void _ShowUnbuyable()
	{
		UIImageButton btn = (UIImageButton)gameObject.GetComponent( typeof( UIImageButton ) );
		btn.isEnabled = false;
		Singleton<EventManager>.Instance.DispatchEvent( new EffectEvent ( EffectEvent.NOT_ENOUGH_COINS ) );
		StartCoroutine( _UnbuyableBlink( _UNBUYABLE_BLINK_AMOUNT ) );
	}
	
	private IEnumerator _UnbuyableBlink( int remainingBlinkCount )
	{
		// Each step waits 0.12 seconds and toggles the alpha, and only dimming steps count down.
		// Starting at full alpha with 3, it dims, restores, dims, restores and dims; the last step
		// then re-enables the button at full alpha, about 0.6 seconds in all.
		yield return new WaitForSeconds( _UNBUYABLE_BLINK_TIME );
		
		bool currentlyActive = false;
		
		if( _children.Length > 0 )
		{
			float currentAlpha = _children[0].alpha;
			
			// The first widget stands for all of them, since _SetAlphaValues gives every child the
			// same alpha.
			if( currentAlpha == 1 )
			{
				currentlyActive = true;
			}
		}
		
		if( currentlyActive )
		{
			_SetAlphaValues( _DISABLED_ALPHA );
			--remainingBlinkCount;
		}
		else
		{
			_SetAlphaValues( 1 );
		}
		
		if( remainingBlinkCount > 0 )
		{
			// Each step starts a fresh coroutine rather than looping.
			StartCoroutine( _UnbuyableBlink( remainingBlinkCount ) );
		}
		else
		{
			UIImageButton btn = (UIImageButton)gameObject.GetComponent( typeof( UIImageButton ) );
			btn.isEnabled = true;
			
			_SetAlphaValues( 1 );
		}
	}
	
	private void _HandleStateChange( BaseEvent evt )
	{
		string stateName = (evt as StateEvent).stateName;
		
		// Any state not listed makes the perk unusable, though the button is not moved out here.
		foreach ( StatePicker state in activeStates )
		{
			if( stateName == state.selected )
			{
				_perkAvailable = true;
				
				_MoveIn();
				return;
			}	
		}
		

		_perkAvailable = false;
		
		return;
	}
	
	void _HandleVarChanged( BaseEvent evt )
	{
		int stack = Singleton<VarManager>.Instance.GetVar<int>( boostStackVarPicker.selected );
		int price = _item.GetPrice();
		UIImageButton btn = (UIImageButton)gameObject.GetComponent( typeof( UIImageButton ) );
		// The button is enabled when there is a stack, when the price is affordable or when
		// presses without coins are allowed; a disabled button gets half alpha.
		btn.isEnabled = stack > 0 || price <= Singleton<VarManager>.Instance.GetVar<int>( "Coins" ) || enableInsufficientCoins;
		_SetAlphaValues( btn.isEnabled ? 1 : _DISABLED_ALPHA );
		
		// For example, a stack of 2 shows "x2" without the coin, and a stack of 0 shows the price
		// with the coin.
		if ( stack > 0 )
		{
			_label.text = "x" + stack.ToString( );
			_coin.SetActive( false );
		}
		else
		{
			_label.text = price.ToString();
			_coin.SetActive( true );
		} 
	}
}
