/*
 * Gives each effect it initializes a clip name drawn without repeats. A name is picked at random
 * from a working list and removed, and the list refills from the full array once it is empty. For
 * example, with three names, three effects receive all three in random order before any name
 * repeats.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomAudioEffectData<T> : EffectData<T> where T : AudioEffect {
	private string[] _audioNames;
	private List<string> _audioNamesClone;
	private float _delay;
	private float _pitch;
	private float _volume;

	public RandomAudioEffectData(string[] audioNamesIn, float delayIn = 0, float pitchIn = 1, float volumeIn = 1) : base(null, false) {
		_audioNames = audioNamesIn;
		_delay = delayIn;
		_pitch = pitchIn;
		_volume = volumeIn;
	}

	protected override void _InitEffect(Effect effect) {
		if (_audioNamesClone == null || _audioNamesClone.Count == 0) {
			_audioNamesClone = new List<string>(_audioNames);
		}
		string audioName = _audioNamesClone[Random.Range(0, _audioNamesClone.Count)];
		_audioNamesClone.Remove(audioName);
		AudioEffect effectT = effect as AudioEffect;
		effectT.Init(audioName, _delay, _pitch, false, _volume);
	}
}
