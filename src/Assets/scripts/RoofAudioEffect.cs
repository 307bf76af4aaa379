/*
 * Loops its clip from StartEffect until a roof is placed or a revive completes, and either event
 * reports completion. StopEffect ends the loop, and OnDestroy drops both listeners if the
 * EventManager still exists.
 */
using UnityEngine;

public class RoofAudioEffect : AudioEffect {
	public RoofAudioEffect() {}

	public override void StartEffect(BaseEvent evt) {
		AudioManager.Instance.PlayLoopingClip(_audioName, 0.0f, 1.0f, 1.0f);
		EventManager.Instance.AddEventListener(GameEvent.ROOF_PLACED, _HandleRoofPlaced);
		EventManager.Instance.AddEventListener(GameEvent.REVIVE_COMPLETE, _HandleRoofPlaced);
	}

	private void OnDestroy() {
		if (EventManager.exists) {
			EventManager.Instance.RemoveEventListener(GameEvent.ROOF_PLACED, _HandleRoofPlaced);
			EventManager.Instance.RemoveEventListener(GameEvent.REVIVE_COMPLETE, _HandleRoofPlaced);
		}
	}

	public override void StopEffect() {
		AudioManager.Instance.StopLoopingClip(_audioName);
	}

	private void _HandleRoofPlaced(BaseEvent evt) {
		OnEffectCompleted();
	}
}
