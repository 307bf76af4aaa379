/*
 * Scales the shake by power-up level: at level 2 the amount triples and the duration grows by 0.2
 * seconds.
 */
using UnityEngine;

public class PowerUpShaker : Shaker {
	// Caller
	#region
	#endregion

	public override void StartEffect(BaseEvent evt) {
		string powerUpId = evt.data as string;
		int powerUpLevel = Singleton<VarManager>.Instance.GetVar<int>(powerUpId);

		_shakeAmount *= (powerUpLevel + 1);
		_duration += 0.1f * powerUpLevel;

		base.StartEffect(evt);
	}
}
