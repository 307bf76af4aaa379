/*
 * Base for brick states. Subclasses override Enable and Disable and choose a coin count through
 * _DeterminCoinObjectAmount, which MakePhysical passes to the brick.
 */
using UnityEngine;

public class BrickStateController : StateController
{
	public delegate void BrickStateControllerHandler ( );
	public event BrickStateControllerHandler StateEnableCompleted;
	
	public override void Enable( string prevStateName, object data = null )
	{
	}

	public override void Disable ( string prevStateName )
	{
	}

	protected Brick _brick
	{
		// The cast yields null when the flow controller is not a Brick.
		get { return _stateFlowController as Brick; }
	}	

	protected void OnStateEnableCompleted( )
	{
		if( StateEnableCompleted != null )
		{
			StateEnableCompleted( );
		}
	}

	public virtual void HandleCollision( BrickCollider brickCollider )
	{
	}

	public virtual void MakePhysical()
	{
		_brick.AddCoins( _DeterminCoinObjectAmount( ) );
	}

	/// <summary>
	/// The default of 1 is used by states that do not override this.
	/// </summary>
	protected virtual int _DeterminCoinObjectAmount()
	{
		return 1;
	}

	protected void _Animate( string animationName )
	{
		tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
		
		if ( animator != null )
		{
			animator.Play( animationName );
		}
	}
}
