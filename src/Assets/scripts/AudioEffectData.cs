/*
 * Holds one audio effect's settings and copies them into each effect it creates, through
 * AudioEffect.Init. The defaults play the clip once, without delay, at normal pitch and full
 * volume.
 */
using UnityEngine;

public class AudioEffectData<T> : EffectData<T> where T : AudioEffect {
	private string _audioName;
	private float _delay;
	private float _pitch;
	private bool _loop;
	private float _volume;

	public AudioEffectData(string audioNameIn, float delayIn = 0, float pitchIn = 1, bool loopIn = false, float volumeIn = 1) : base(null, false) {
		_audioName = audioNameIn;
		_delay = delayIn;
		_pitch = pitchIn;
		_loop = loopIn;
		_volume = volumeIn;
	}

	protected override void _InitEffect(Effect effect) {
		AudioEffect effectT = effect as AudioEffect;
		effectT.Init(_audioName, _delay, _pitch, _loop, _volume);
	}
}
