/*
 * Ice state. While it is active, friction on every brick collider is lowered so the brick slides.
 * On Disable, friction is restored from the settings values. MakePhysical plays the frozen hit
 * clip, shines after 0.3 s and awards the base single coin.
 */
using UnityEngine;

public class IceBrickStateController : BrickStateController
{
	public GameObject	shine;

	public override void Enable( string prevStateName, object data = null )
	{
		foreach ( var collider in _brick.collisionController.colliders ) {
			// Zero static friction lets a resting brick start sliding at once, and 0.03 dynamic
			// friction keeps it sliding.
			collider.material.staticFriction = 0;
			collider.material.dynamicFriction = 0.03f;
		}
	}
	
	public override void Disable ( string prevStateName )
	{
		// When no SettingsManager exists, this is skipped and the low friction stays in place.
		if ( SettingsManager.exists ) {
			foreach ( var collider in _brick.collisionController.colliders ) {
				collider.material.staticFriction = SettingsManager.Instance.staticFriction;
				collider.material.dynamicFriction = SettingsManager.Instance.dynamicFriction;
			}
		}
	}

	public override void MakePhysical()
	{
		var animator = GetComponent<tk2dSpriteAnimator>();
		if ( animator != null )
		{
			animator.Play("hitFrozen");
		}

		Invoke( "_PlayShine", 0.3f );
		base.MakePhysical();
	}

	private void _PlayShine()
	{
		if ( shine != null ) {
			// display it
			shine.SetActive( true );

			// set alpha
			shine.GetComponent<tk2dSprite>().color = new Color( 1, 1, 1, 0.8f );

			// listen to animation finished
			tk2dSpriteAnimator animator = shine.GetComponent<tk2dSpriteAnimator>();
			// This assignment replaces any earlier completion handler, and the handler hides the
			// shine when the clip ends.
			animator.AnimationCompleted = _HandleShineCompleted;
			
			// play animation
			animator.Play( "shine" );
		}
	}

	private void _HandleShineCompleted( tk2dSpriteAnimator caller, tk2dSpriteAnimationClip currentClip  ) 
	{
		shine.SetActive( false );
	}
}
