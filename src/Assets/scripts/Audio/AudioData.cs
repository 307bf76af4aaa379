/*
 * Describes one named sound: it registers the sound's resource path, keeps a base volume and
 * pitch, and caps how many copies play at once. CreateClip spawns a scene-persistent GameObject
 * with an AudioSource and an AudioClipController, and the controller's Completed event lowers the
 * playing count again.
 */
using UnityEngine;

public class AudioData : DataItem {
	private float _volume;
	private float _pitch;
	private int _maxConcurrent; // -1 = infinite
	private int _clipsPlaying;

	public AudioData(string audioName, string resourcePathIn, float volumeIn = 1, float pitchIn = 1, int maxConcurrentIn = -1) : base(audioName) {
		ResourceManager.Instance.RegisterResource(audioName, resourcePathIn);
		_volume = volumeIn;
		_pitch = pitchIn;
		_maxConcurrent = maxConcurrentIn;
	}
	
	public AudioClipController CreateClip(float delay = 0, float pitch = 1, float volume = 1, bool looping = false) {
		// Returns null at the cap, and a negative cap means no limit. Base and call values
		// multiply, so base volume 0.5 with volume 0.8 plays at 0.4.
		if(_maxConcurrent < 0 || _clipsPlaying < _maxConcurrent) {
			AudioClip clip = (AudioClip)Resources.Load(ResourceManager.Instance.GetResourceByName(id));
			GameObject go = new GameObject();
			GameObject.DontDestroyOnLoad(go);
			AudioSource audioSource = go.AddComponent<AudioSource>();
			go.audio.loop = looping;
			audioSource.clip = clip;
			audioSource.pitch = _pitch * pitch;
			audioSource.PlayDelayed(delay);
			audioSource.volume = _volume * volume;
			
			AudioClipController acc = go.AddComponent<AudioClipController>();
			acc.Completed += _OnClipCompleted;
	
			_clipsPlaying++;
			
			return acc;
		}
		
		return null;
	}
	
	private void _OnClipCompleted(AudioClipController audioClipController) {
		audioClipController.Completed -= _OnClipCompleted;
		_clipsPlaying--;		
	}
}
