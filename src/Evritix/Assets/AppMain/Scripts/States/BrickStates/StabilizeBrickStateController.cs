using UnityEngine;
using System.Collections;

/// <summary>
/// Freezes this brick on entry. If asked, it passes the state to touching bricks with depth one
/// lower.
/// </summary>
public class StabilizeBrickStateController : BrickStateController
{
	private int _depth;
	private float _delay;

	private bool _completed = false;

	public override void Enable( string prevStateName, object data = null )
	{
		// get data
		StabilizeBrickStateData stateData = data as StabilizeBrickStateData;

		// apply data
		if ( stateData != null )
		{
			_depth = stateData.depth;
			_delay = stateData.delay;

			// solidify
			_Solidify();

			// solidify the surrounding bricks
			if ( stateData.solidify && stateData.depth > 0 ) 
			{
				StartStabilize( stateData.depth, stateData.delay );
			}
		}
	}

	public override void Disable ( string prevStateName )
	{
	}

	public override void HandleCollision( BrickCollider brickCollider )
	{
		// was hit, reset to normal
		if ( brickCollider is ObstacleCollider )
		{
			// normalize block
			_brick.ChangeState( "NORMAL", null );
		}
		else if ( ! _completed )
		{		
			// move to frozen if this was a hit by anything but the obstacle
			StartCoroutine( _DoStabilize( _depth, _delay ) );
		}
	}

	public override void MakePhysical()
	{
		_Solidify();

		base.MakePhysical();
	}

	public void StartStabilize( int depth = 0, float delay = 0 )
	{	
		// make it stable
		if ( _brick.collisionController.isCollidingWithBrick ) 
		{	
			StartCoroutine( _DoStabilize( depth, delay ) );
		}
	}

	private IEnumerator _DoStabilize( int depth = 0, float delay = 0 )
	{
		yield return new WaitForSeconds( delay );

		// continue
		if ( ! _completed && depth > 0 ) 
		{
			// Neighbours get depth minus one, so depth 3 reaches bricks three hops away.
			depth--;

			foreach ( Brick brick in _brick.collisionController.collidingBricks.Values )
			{		
				if ( brick != null )
				{
					// Skips frozen or already stabilizing bricks so the spread does not come back.
					if ( brick.frozen || brick.state == "STABILIZE" )
					{
						continue;
					}

					// freeze the other one, but lower depth	
					brick.ChangeState( "STABILIZE", new StabilizeBrickStateData( depth, delay, true ) );
				}
			}

			// completed task
			_completed = true;
		}
	}

	private void _Solidify()
	{
		_brick.Freeze( true, false );
	}
}
