/*
 * Watches one AudioSource every frame. Once the source stops playing while not paused, it raises
 * Completed and destroys its own GameObject; the pause flag keeps a paused source from being taken
 * as finished.
 */
using System;
using UnityEngine;

public class AudioClipController : MonoBehaviour {
	public event Action<AudioClipController> Completed;

	private bool _paused;

	public void Resume() {
		if(_paused) {
			_paused = false;
			audio.Play();
		}
	}
	
	public void Pause() {
		if(!_paused) {
			_paused = true;
			audio.Pause();
		}
	}

	private void Update() {
		if(!gameObject.audio.isPlaying && !_paused) {
			_Complete();
		}
	}
	
	private void _Complete() {
		if(Completed != null) {
			Completed(this);
		}

		Destroy(gameObject);
	}
}
