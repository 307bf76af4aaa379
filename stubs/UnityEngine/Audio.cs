// Stand-in for UnityEngine.AudioSource and AudioClip (Unity 4): state only, nothing is heard; a clip plays for its length in real time.
namespace UnityEngine {
	public class AudioClip : Object {
		/// <summary>Seconds; the placeholder clips that Resources gives last one second.</summary>
		internal float _length = 1f;
	}

	public class AudioSource : Behaviour {
		[SerializeField] private AudioClip _clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool playOnAwake = true;
		private bool _playing;
		private bool _paused;
		private float _start;
		private float _pausedAt;

		public AudioClip clip { get { return _clip; } set { _clip = value; } }

		private static float _Now() {
			return Time.realtimeSinceStartup;
		}

		private float _Elapsed() {
			return ((_paused ? _pausedAt : _Now()) - _start) * Mathf.Abs(pitch);
		}

		/// <summary>True from Play (or PlayDelayed, during the delay too) until the clip has run out, unless it loops; false while paused.</summary>
		public bool isPlaying {
			get { return _playing && !_paused && _clip != null && (loop || _Elapsed() < _clip._length); }
		}

		/// <summary>The playing position in the clip, in seconds.</summary>
		public float time {
			get {
				if(!_playing || _clip == null || _clip._length <= 0) {
					return 0f;
				}
				float t = Mathf.Max(0f, _Elapsed());
				return loop ? Mathf.Repeat(t, _clip._length) : Mathf.Min(t, _clip._length);
			}
		}

		public void Play() {
			PlayDelayed(0f);
		}

		public void PlayDelayed(float delay) {
			_playing = true;
			_paused = false;
			_start = _Now() + delay;
		}

		public void Stop() {
			_playing = false;
			_paused = false;
		}

		public void Pause() {
			if(_playing && !_paused) {
				_paused = true;
				_pausedAt = _Now();
			}
		}
	}
}
