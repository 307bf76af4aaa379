/*
 * Plain state. It plays the hit clip when entered and again when made physical, then the base
 * awards one coin.
 */
using UnityEngine;

public class NormalBrickStateController : BrickStateController
{
	public override void Enable( string prevStateName, object data = null )
	{
		_Animate( "hit" );
	}

	public override void Disable ( string prevStateName )
	{
	}

	public override void MakePhysical()
	{
		_Animate( "hit" );

		base.MakePhysical();
	}
}
