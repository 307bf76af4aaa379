using UnityEngine;

public class CastAudioEffect : AudioEffect {
	// CharacterCastEffects creates the lightning 0.3 seconds after the cast starts
	private const float _LIGHTNING_DELAY = 0.3f;

	public CastAudioEffect() {}

	public override void StartEffect(BaseEvent evt) {
		int powerUpLevel = evt.data is int ? (int)evt.data : 0;

		AudioManager.Instance.PlayClip(powerUpLevel >= 2 ? "SFX_CAST_SPELL_LEVEL_2" : "SFX_CAST_SPELL_LEVEL_1");

		// One lightning from level 2, three from level 3
		if(powerUpLevel >= 3) {
			AudioManager.Instance.PlayClip("SFX_CAST_LIGHTNING_LEVEL_2", _LIGHTNING_DELAY);
		}
		else if(powerUpLevel >= 2) {
			AudioManager.Instance.PlayClip("SFX_CAST_LIGHTNING_LEVEL_1", _LIGHTNING_DELAY);
		}

		OnEffectCompleted();
	}
}
