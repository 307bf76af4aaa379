/*
 * Frozen state with empty Enable and Disable; everything else is inherited.
 */
using UnityEngine;

public class FrozenBrickStateController : BrickStateController
{
	public override void Enable( string prevStateName, object data = null )
	{

	}

	public override void Disable ( string prevStateName )
	{
	}
}
