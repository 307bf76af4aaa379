using UnityEngine;

/// <summary>
/// Carries shake settings for a group of effects. Its _InitEffect override passes the stored amount
/// and duration to each Shaker through Init.
/// </summary>
public class ShakerData<T> : GraphicalEffectData<T> where T : Shaker {
	// Caller: StormManager
	#region
	protected Vector2 _shakeAmount;
	protected float _duration;

	public ShakerData(string[] shakeGroupNames, Vector2 shakeAmount, float duration, bool overrideCurrentEffect = false) : base(shakeGroupNames, overrideCurrentEffect) {
		_shakeAmount = shakeAmount;
		_duration = duration;
	}
	#endregion
	
	// Internal
	#region
	protected override void _InitEffect(Effect effect) {
		Shaker shaker = effect as Shaker;
		shaker.Init(_shakeAmount, _duration);
	}
	#endregion
}
