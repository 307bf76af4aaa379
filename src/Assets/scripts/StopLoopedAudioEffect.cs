/*
 * Stops the looping clip with this effect's name and completes at once.
 */
using UnityEngine;

public class StopLoopedAudioEffect : AudioEffect {
	public StopLoopedAudioEffect() {}

	public override void StartEffect(BaseEvent evt) {
		AudioManager.Instance.StopLoopingClip(_audioName);
		OnEffectCompleted();
	}
}
