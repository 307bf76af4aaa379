using UnityEngine;

public class BrickPlacedShaker : Shaker {
	// The fastest a brick falls (Brick._MAX_DRAG_DOWN_SPEED)
	private const float _MAX_BRICK_SPEED = 30;

	// Caller: CameraShakeManager
	#region
	public override void StartEffect(BaseEvent evt) {
		// The faster the brick landed, the harder the shake
		Brick brick = evt.data as Brick;
		if(brick != null) {
			_shakeAmount *= Mathf.Clamp01(brick.speedWhenPlaced / _MAX_BRICK_SPEED);
		}

		base.StartEffect(evt);
	}
	#endregion
}
