using UnityEngine;

public class Roof : Brick {
	
	protected override void _CreateCollisionController() {
		_collisionController = gameObject.AddComponent<RoofCollisionController>();
		_collisionController.shrink = 0;
	}
	
	/// <summary>
	/// A brick under control always stays non-kinematic. Otherwise it is kinematic while frozen,
	/// stabilizing or paused.
	/// </summary>
	protected override void _UpdateKinematic() {
		if (rigidbody == null) {
			return;
		}

		if (underControl) {
			rigidbody.isKinematic = false;
		} else {
			// No idea why the roof physics are at init moved around, causing roof bricks to fly off into space
			rigidbody.isKinematic = _frozen || state == "STABILIZE" || _physicsPaused;
		}
	}
}
