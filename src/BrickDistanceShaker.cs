using UnityEngine;

public class BrickDistanceShaker : Shaker {
	// Caller: CameraShakeManager
	#region
	public override void StartEffect(BaseEvent evt) {
		_brick = Singleton<BrickManager>.Instance.currentBrick;
		_maxShakeAmount = _shakeAmount;
		_startDistance = _GetBrickDistance();

		base.StartEffect(evt);
	}
	#endregion

	// Internal
	#region
	protected Brick _brick;
	protected Vector2 _maxShakeAmount;
	protected float _startDistance;

	// The nearer the brick comes to the top of the tower, the harder the shake
	override protected void _PlaceAtRandomPositions() {
		float nearness = 1;
		if(_startDistance > 0) {
			nearness = 1 - Mathf.Clamp01(_GetBrickDistance() / _startDistance);
		}
		_shakeAmount = _maxShakeAmount * nearness;

		base._PlaceAtRandomPositions();
	}

	private float _GetBrickDistance() {
		if(_brick == null) {
			return 0;
		}
		return _brick.transform.position.y - Singleton<BrickManager>.Instance.CalculateHeight(true);
	}
	#endregion
}
