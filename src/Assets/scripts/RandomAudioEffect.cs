/*
 * Plays one clip chosen at random from the names passed to Init, using Init's delay and pitch, and
 * then completes at once. Init must run before StartEffect.
 */
using UnityEngine;

public class RandomAudioEffect : Effect {
	private string[] _audioNames;
	private float _delay;

	protected float _pitch;

	public RandomAudioEffect() {}

	public void Init(string[] audioNamesIn, float delayIn, float pitchIn) {
		_audioNames = audioNamesIn;
		_delay = delayIn;
		_pitch = pitchIn;
	}

	public override void StartEffect(BaseEvent evt) {
		string audioName = _audioNames[Random.Range(0, _audioNames.Length)];
		AudioManager.Instance.PlayClip(audioName, _delay, _pitch, 1);
		OnEffectCompleted();
	}
}
