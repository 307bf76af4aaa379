using UnityEngine;

public class LargeBrickShaker : BrickDistanceShaker {
	// Caller: CameraShakeManager
	#region
	public override void UpdateEffect() {
		// The shake lasts as long as the large brick is the current brick
		if(_brick != null && Singleton<BrickManager>.Instance.currentBrick != _brick) {
			StopEffect();
			OnEffectCompleted();
			return;
		}

		base.UpdateEffect();
	}
	#endregion
}
