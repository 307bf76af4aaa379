using UnityEngine;

public class BrickPlacedAudioEffect : AudioEffect {
	private const string _HEAVY_AUDIO_NAME = "SFX_BRICK_PLACED_HEAVY";

	public BrickPlacedAudioEffect() {}

	public override void StartEffect(BaseEvent evt) {
		// A large brick lands with the heavy sound
		Brick brick = evt.data as Brick;
		if(brick != null && brick.large) {
			_audioName = _HEAVY_AUDIO_NAME;
		}

		base.StartEffect(evt);
	}
}
