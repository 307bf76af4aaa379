/*
 * Starts its clip looping and completes at once, leaving the loop running. StopEffect does
 * nothing.
 */
using UnityEngine;

public class StartLoopedAudioEffect : AudioEffect {
	public StartLoopedAudioEffect() {}

	public override void StartEffect(BaseEvent evt) {
		AudioManager.Instance.PlayLoopingClip(_audioName, 0.0f, 1.0f, 1.0f);
		OnEffectCompleted();
	}

	public override void StopEffect() {}
}
