/*
 * Starts exactly as BrickDistanceShaker does; the override only forwards the event.
 */
using UnityEngine;

public class RoofShaker : BrickDistanceShaker {
	// Caller: ShakeManager
	#region

	public override void StartEffect(BaseEvent evt) {
		base.StartEffect(evt);
	}
	#endregion
}
