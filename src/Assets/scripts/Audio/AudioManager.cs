/*
 * Plays the game's sound: registered AudioData effects, looping effects tracked by name, and one
 * music track on a child AudioSource. Init registers and saves the MUSIC_ON and SFX_ON vars that
 * the play methods read. With SFX_ON off, effect calls return null, while MUSIC_ON only sets the
 * target volume of music fades. Music changes are iTween volume tweens whose completion callbacks,
 * named by string, run _PlayNextMusic, _StopMusic or _FadeMusicIn on this GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : Singleton<AudioManager> {
	public const string MUSIC_ON = "MUSIC_ON";
	public const string SFX_ON = "SFX_ON";

	private GameObject music;

	private Dictionary<string, AudioData> _audioDatas = new Dictionary<string, AudioData>();
	private Dictionary<string, AudioClipController> _loopingAudioClips = new Dictionary<string, AudioClipController>();

	private void Awake() {
		DontDestroyOnLoad(transform.gameObject);
		
		gameObject.AddComponent<AudioSource>();
		audio.playOnAwake = false;

		music = new GameObject();
		music.name = "music";
		music.transform.parent = gameObject.transform;
		music.AddComponent<AudioSource>();
		music.audio.playOnAwake = false;
		music.audio.loop = true;
	}
	
	public void Init() {
		VarManager.Instance.RegisterVar<bool>(new VarData<bool>(MUSIC_ON, true));
		VarManager.Instance.RegisterVar<bool>(new VarData<bool>(SFX_ON, true));
		
		SaveDataManager.Instance.RegisterVar(MUSIC_ON);
		SaveDataManager.Instance.RegisterVar(SFX_ON);
		
		// Toggling MUSIC_ON fades the music out or back in over 0.3 s through
		// _HandleMusicOnChanged.
		EventManager.Instance.AddEventListener(MUSIC_ON, _HandleMusicOnChanged);
	}
	
	private void OnDestroy() {
		// EventManager may already be gone when this object is destroyed, so it is checked before
		// the listener is removed.
		if(EventManager.exists) {
			EventManager.Instance.RemoveEventListener(MUSIC_ON, _HandleMusicOnChanged);
		}
	}

	public void RegisterAudio(AudioData audioData) {
		// Dictionary.Add throws on a duplicate id, so each sound name can be registered once.
		_audioDatas.Add(audioData.id, audioData);
	}
	
	public AudioClipController PlayClip(string audioName, float delay = 0, float pitch = 1, float volume = 1) {
		if(!VarManager.Instance.GetVar<bool>(SFX_ON)) {
			return null;
		}

		// An unregistered name throws KeyNotFoundException, and a null result can also mean the
		// sound is at its cap.
		AudioData audioData = _audioDatas[audioName];
		return audioData.CreateClip(delay, pitch, volume);
	}

	private AudioClipController PlayClip(AudioClip clip, float delay = 0, float pitch = 1, float volume = 1) {
		if(!VarManager.Instance.GetVar<bool>(SFX_ON)) {
			return null;
		}

		return _CreateAudioObject(clip, delay, pitch, volume);
	}
	
	public AudioClipController PlayLoopingClip(string audioName, float delay = 0, float pitch = 1, float volume = 1) {
		if(!VarManager.Instance.GetVar<bool>(SFX_ON)) {
			return null;
		}

		if(_loopingAudioClips.ContainsKey(audioName)) {
			// Can't play a looping clip that's already playing, sorry!
			return null;
		}
		
		AudioData audioData = _audioDatas[audioName];
		AudioClipController acc = audioData.CreateClip(delay, pitch, volume, true);
		
		if(acc != null) {
			// Only a clip that started is tracked, so a name blocked by the cap can be tried
			// again.
			_loopingAudioClips[audioName] = acc;
		}
		
		return acc;
	}
	
	public void StopLoopingClip(string audioName) {
		if(!_loopingAudioClips.ContainsKey(audioName)) {
			return;
		}
		
		AudioClipController acc = _loopingAudioClips[audioName];
		
		if(acc != null) {
			// Stopping the source lets the controller's Update see that it has stopped, raise
			// Completed to free the AudioData slot, and destroy itself.
			acc.audio.Stop();
		}
		
		_loopingAudioClips.Remove(audioName);
	}

	public void PauseAllLoopingSounds() {
		foreach(AudioClipController acc in _loopingAudioClips.Values) {
			acc.Pause();
		}
	}

	public void ResumeAllLoopingSounds() {
		// Pausing ignores SFX_ON but resuming respects it, so looping sounds stay paused while
		// effects are off.
		if(!VarManager.Instance.GetVar<bool>(SFX_ON)) {
			return;
		}

		foreach(AudioClipController acc in _loopingAudioClips.Values) {
			acc.Resume();
		}
	}
	
	/// <summary>
	/// Unlike AudioData.CreateClip, this neither keeps the object across scene loads nor counts
	/// toward a cap.
	/// </summary>
	private AudioClipController _CreateAudioObject(AudioClip clip, float delay = 0, float pitch = 1, float volume = 1, bool looping = false) {
		GameObject go = new GameObject();
		AudioSource audioSource = go.AddComponent<AudioSource>();
		go.audio.loop = looping;
		audioSource.clip = clip;
		audioSource.pitch = pitch;
		audioSource.PlayDelayed(delay);
		audioSource.volume = volume;
		AudioClipController acc = go.AddComponent<AudioClipController>();
		
		return acc;
	}

	public float musicTime {
		get {
			return music.audio.time;
		}
	}

	public bool IsMusicPlaying(AudioClip clip) {
		// Compares only the assigned clip. _StopMusic clears it, so after a stop this is false for
		// every clip.
		return music.audio.clip == clip;
	}

	public void PlayMusic(string audioName, float volume = 1) {
		AudioClip musicClip = (AudioClip)Resources.Load(ResourceManager.Instance.GetResourceByName(audioName));
		PlayMusic(musicClip, volume);
	}

	/// <summary>
	/// _musicFade is the clip waiting for the current track's fade-out, _musicStopping marks a stop
	/// fade in progress, and _musicVolume is the requested level that unmute and fade-in return to.
	/// </summary>
	AudioClip _musicFade;

	bool _musicStopping;
	float _musicVolume;

	public void PlayMusic(AudioClip clip, float volume = 1) {
		Hashtable paramHash = new Hashtable();
		paramHash.Add("clip", clip);
		paramHash.Add("volume", volume);

		if(music.audio.isPlaying) {
			// Check if we're already playing this clip, if so fade back to proper volume
			if(music.audio.clip == clip) {
				// For the same clip, running tweens are cancelled and the music fades to the
				// requested volume over 1 s. _musicVolume keeps that level even when MUSIC_ON
				// forces 0.
				iTween.Stop( music );
				_musicStopping = false;
				_musicVolume = volume;
				if(!VarManager.Instance.GetVar<bool>(MUSIC_ON)) {
					volume = 0;
				}
				Hashtable iTweenHashSame = new Hashtable();
				iTweenHashSame.Add("volume", volume);
				iTweenHashSame.Add("time", 1);
				iTweenHashSame.Add("ignoretimescale", true);
				iTween.AudioTo(music, iTweenHashSame);
				return;
			}
			// We are currently fading out a new song, let this track play rather than being interrupted
			if(_musicFade != null && _musicFade == clip) {
				return;
			}
			// For any other clip, the current track fades to 0 over 0.5 s, then iTween calls
			// _PlayNextMusic with paramHash to swap in the new clip.
			_musicFade = clip;
			Hashtable iTweenHash = new Hashtable();
			iTweenHash.Add("volume", 0);
			iTweenHash.Add("time", 0.5f);
			iTweenHash.Add("ignoretimescale", true);
			iTweenHash.Add("oncomplete", "_PlayNextMusic");
			iTweenHash.Add("oncompletetarget", gameObject);
			iTweenHash.Add("oncompleteparams", paramHash);
			iTween.AudioTo(music, iTweenHash);

		} else {
			_PlayNextMusic(paramHash);
		}
	}
	
	private void _PlayNextMusic(Hashtable musicParams) {
		_musicFade = null;
		
		AudioClip musicClip = (AudioClip)musicParams["clip"];
		float volume = (float)musicParams["volume"];
		_musicVolume = volume;
		_musicStopping = false;

		if(!VarManager.Instance.GetVar<bool>(MUSIC_ON)) {
			volume = 0;
		}
		
		// The new clip starts at volume 0 and rises to its target over 0.5 s, completing the
		// crossfade.
		music.audio.clip = musicClip;
		music.audio.Play();
		music.audio.volume = 0;

		Hashtable iTweenHash = new Hashtable();
		iTweenHash.Add("volume", volume);
		iTweenHash.Add("time", 0.5f);
		iTweenHash.Add("ignoretimescale", true);
		iTween.AudioTo(music, iTweenHash);
	}
	
	public void StopMusic() {
		// MUST implement stop on finish, otherwise music state becomes undefined
		// if stop music is called directly after play music because the _playnext may not of been called
		if(music.audio.isPlaying) {
			// Cancels any running fade on the music source, then fades to 0 over 1 s before
			// _StopMusic clears it.
			_musicStopping = true;
			_musicVolume = 0;
			iTween.Stop( music );
			Hashtable iTweenHash = new Hashtable();
			iTweenHash.Add("volume", 0);
			iTweenHash.Add("time", 1);
			iTweenHash.Add("ignoretimescale", true);
			iTweenHash.Add("oncomplete", "_StopMusic");
			iTweenHash.Add("oncompletetarget", gameObject);
			iTween.AudioTo(music, iTweenHash);
		}
	}

	private void _StopMusic() {
		music.audio.Stop();
		music.audio.clip = null;
		_musicStopping = false;
	}
	
	public void MuteMusic(float time) {
		// Mute and unmute do nothing during a stop fade, so they cannot revive a track that is
		// ending.
		if(music.audio.isPlaying && !_musicStopping) {
			Hashtable iTweenHash = new Hashtable();
			iTweenHash.Add("volume", 0);
			iTweenHash.Add("time", time);
			iTweenHash.Add("ignoretimescale", true);
			iTween.AudioTo(music, iTweenHash);
		}
	}
	
	public void UnMuteMusic(float time) {
		if(music.audio.isPlaying && !_musicStopping) {
			Hashtable iTweenHash = new Hashtable();
			iTweenHash.Add("volume", VarManager.Instance.GetVar<bool>(MUSIC_ON) ? _musicVolume : 0);
			iTweenHash.Add("time", time);
			iTweenHash.Add("ignoretimescale", true);
			iTween.AudioTo(music, iTweenHash);
		}
	}
	
	public void FadeMusicOutAndIn(float targetVolume, float timeOut, float timeIn, float delayOut = 0, float delayIn = 0) {
		if(music.audio.isPlaying && !_musicStopping) {
			Hashtable iTweenHashOut = new Hashtable();
			iTweenHashOut.Add("volume", targetVolume);
			iTweenHashOut.Add("time", timeOut);
			iTweenHashOut.Add("delay", delayOut);
			iTweenHashOut.Add("ignoretimescale", true);
			iTweenHashOut.Add("oncomplete", "_FadeMusicIn");
			iTweenHashOut.Add("oncompletetarget", gameObject);
			// The fade-in time and delay reach _FadeMusicIn packed in a Vector2 (x is the time, y
			// the delay). Example: FadeMusicOutAndIn(0.2f, 0.5f, 1f) dips to 0.2 over 0.5 s, then
			// returns to _musicVolume over 1 s.
			iTweenHashOut.Add("oncompleteparams", new Vector2(timeIn, delayIn));
			iTween.AudioTo(music, iTweenHashOut);
		}
	}
	
	private void _FadeMusicIn(Vector2 timeAndDelay) {
		if(music.audio.isPlaying && !_musicStopping) {
			Hashtable iTweenHash = new Hashtable();
			iTweenHash.Add("volume", VarManager.Instance.GetVar<bool>(MUSIC_ON) ? _musicVolume : 0);
			iTweenHash.Add("time", timeAndDelay.x);
			iTweenHash.Add("delay", timeAndDelay.y);
			iTweenHash.Add("ignoretimescale", true);
			iTween.AudioTo(music, iTweenHash);
		}
	}
	
	private void _HandleMusicOnChanged(BaseEvent evt) {
		if(VarManager.Instance.GetVar<bool>(MUSIC_ON)) {
			AudioManager.Instance.UnMuteMusic(0.3f);
		} else {
			AudioManager.Instance.MuteMusic(0.3f);
		}
	}
}
