/*
 * Roof variant of the brick collision controller. It takes every Collider under the object as its
 * colliders and skips building rotation triggers and resizing colliders.
 */
using UnityEngine;

public class RoofCollisionController : BrickCollisionController {
	
	private GameObject 		_boxColliders;
	
	private void Start()
	{
		_boxColliders = ZentaVel.FindChildByName( gameObject, "BoxColliders" );
	}
	
	public override void CreateColliders() 
	{
		// do nothing
	}

	protected override void _InitColliders() 
	{
		_colliders = GetComponentsInChildren<Collider>();
	}

	public override void SetColliderSize( float xShrink, float yShrink )
	{
		// do nothing
	}

	protected override void _HandleCollisionEnter(Collider otherCollider, bool realCollision = true)
	{
		base._HandleCollisionEnter (otherCollider, realCollision);
		
		// This runs for every enter call, including sweep hits passed with realCollision false,
		// whether or not the base found a BrickCollider.
		if ( _boxColliders != null )
		{
			_boxColliders.SetActive( false );
		}
	}
}
