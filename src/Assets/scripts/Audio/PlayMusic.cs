/*
 * Starts its clip on Start and requests it again on every frame when the music source holds
 * another clip or none, so stopped or replaced music comes back.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour {

	public AudioClip music;
	public float volume = 1;

	private void Start() {
		AudioManager.Instance.PlayMusic(music, volume);
	}

	private void Reset() {
		volume = 1;
	}

	private void Update() {
		if(!AudioManager.Instance.IsMusicPlaying( music )) {
			AudioManager.Instance.PlayMusic( music, volume );
		}
	}
}
