/*
 * Plays a named clip through AudioManager with the delay, pitch and volume that Init set, so Init
 * must run before StartEffect. A one-shot clip reports completion as soon as it is handed to
 * AudioManager, not when the sound ends. A looping clip never completes on its own and plays until
 * StopEffect.
 */
using UnityEngine;

public class AudioEffect : Effect {
	protected string _audioName;
	protected float _delay;
	protected float _pitch;
	protected bool _loop;
	protected float _volume;

	public AudioEffect() {}

	public virtual void Init(string audioName, float delay, float pitch, bool loop, float volume) {
		_audioName = audioName;
		_delay = delay;
		_pitch = pitch;
		_loop = loop;
		_volume = volume;
	}

	public override void StartEffect(BaseEvent evt) {
		if(_loop) {
			// A looping sound lasts until the effect is stopped
			AudioManager.Instance.PlayLoopingClip(_audioName, _delay, _pitch, _volume);
			return;
		}

		AudioManager.Instance.PlayClip(_audioName, _delay, _pitch, _volume);
		OnEffectCompleted();
	}

	public override void StopEffect() {
		if(_loop) {
			AudioManager.Instance.StopLoopingClip(_audioName);
		}
	}
}
