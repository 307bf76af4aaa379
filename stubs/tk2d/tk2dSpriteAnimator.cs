// Stand-in for 2D Toolkit 2.x sprite animation (tk2dSpriteAnimator, tk2dSpriteAnimation, tk2dSpriteAnimationClip, tk2dSpriteAnimationFrame): clips run in scaled time, end after their length and raise the animator's events.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame {
	/// <summary>Raises the animator's AnimationEventTriggered when the clip reaches this frame.</summary>
	public bool triggerEvent;
}

[Serializable]
public class tk2dSpriteAnimationClip {
	public enum WrapMode {
		Loop,
		Once
	}

	public string name = "Default";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour {
}

public class tk2dSpriteAnimator : MonoBehaviour {
	[SerializeField] private tk2dSpriteAnimation library;

	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	private tk2dSpriteAnimationClip _currentClip;
	private bool _playing;
	private float _clipTime;	// in frames from the clip's start
	private float _clipFps;
	private int _lastFrame;	// the last frame reached, counted from the clip's start (not wrapped)
	private List<tk2dSpriteAnimationClip> _madeUpClips = new List<tk2dSpriteAnimationClip>();

	public tk2dSpriteAnimation Library {
		get { return library; }
		set { library = value; }
	}

	/// <summary>The frame rate of the clip playing; set to 0 or less to go back to the clip's own.</summary>
	public float ClipFps {
		get { return _clipFps; }
		set {
			if(_currentClip != null) {
				_clipFps = value > 0 ? value : _currentClip.fps;
			}
		}
	}

	/// <summary>
	/// The libraries hold no clips (no art was given), so a clip is made up for the name: one second (10 frames at
	/// 10 fps), played once, with an event on its middle frame, so that code waiting for a clip's event or end goes on.
	/// </summary>
	public tk2dSpriteAnimationClip GetClipByName(string name) {
		foreach(tk2dSpriteAnimationClip made in _madeUpClips) {
			if(made.name == name) {
				return made;
			}
		}
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
		clip.name = name;
		clip.fps = 10f;
		clip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		clip.frames = new tk2dSpriteAnimationFrame[10];
		for(int i = 0; i < clip.frames.Length; i++) {
			clip.frames[i] = new tk2dSpriteAnimationFrame();
		}
		clip.frames[clip.frames.Length / 2].triggerEvent = true;
		_madeUpClips.Add(clip);
		return clip;
	}

	/// <summary>Plays the current clip again, or the default one.</summary>
	public void Play() {
		Play(_currentClip != null ? _currentClip : GetClipByName("Default"));
	}

	public void Play(string name) {
		Play(GetClipByName(name));
	}

	public void Play(tk2dSpriteAnimationClip clip) {
		_PlayFrom(clip, 0);
	}

	public void PlayFromFrame(string name, int frame) {
		_PlayFrom(GetClipByName(name), frame);
	}

	public void Stop() {
		_playing = false;
	}

	public bool IsPlaying(string name) {
		return _playing && _currentClip != null && _currentClip.name == name;
	}

	/// <summary>Shows a frame of the current clip (raising its event) and goes on from there.</summary>
	public void SetFrame(int currFrame) {
		if(_currentClip == null) {
			_currentClip = GetClipByName("Default");
			_clipFps = _currentClip.fps;
		}
		int frame = currFrame % _FrameCount(_currentClip);
		_clipTime = frame;
		_lastFrame = frame;
		_TriggerEvent(frame);
	}

	/// <summary>A null clip ends at once, as in tk2d.</summary>
	private void _PlayFrom(tk2dSpriteAnimationClip clip, int frame) {
		if(clip == null) {
			Debug.LogError("Calling clip.Play() with a null clip");
			_playing = false;
			_Complete();
			return;
		}
		_currentClip = clip;
		_clipFps = clip.fps;
		_playing = true;
		_clipTime = Mathf.Clamp(frame, 0, _FrameCount(clip) - 1);
		_lastFrame = (int)_clipTime;
		_TriggerEvent(_lastFrame);
	}

	private void LateUpdate() {
		if(!_playing || _currentClip == null) {
			return;
		}
		tk2dSpriteAnimationClip clip = _currentClip;
		int count = _FrameCount(clip);
		_clipTime += Time.deltaTime * _clipFps;
		float frames = _clipTime + 0.0001f;	// against rounding: 30 steps of 1/3 frame make 10 frames
		bool ended = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && frames >= count;
		int reached = ended ? count - 1 : (int)frames;
		while(_lastFrame < reached) {
			_lastFrame++;
			_TriggerEvent(_lastFrame % count);
			if(!_playing || _currentClip != clip) {
				return;	// an event handler played or stopped something else
			}
		}
		if(ended) {
			_playing = false;
			_Complete();
		}
	}

	private static int _FrameCount(tk2dSpriteAnimationClip clip) {
		return clip.frames != null && clip.frames.Length > 0 ? clip.frames.Length : 1;
	}

	private void _TriggerEvent(int frame) {
		if(_currentClip.frames == null || frame >= _currentClip.frames.Length) {
			return;
		}
		tk2dSpriteAnimationFrame f = _currentClip.frames[frame];
		if(f != null && f.triggerEvent && AnimationEventTriggered != null) {
			AnimationEventTriggered(this, _currentClip, frame);
		}
	}

	private void _Complete() {
		if(AnimationCompleted != null) {
			AnimationCompleted(this, _currentClip);
		}
	}
}
