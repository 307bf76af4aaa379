// Stand-in for iTween 2.0 (Bob Berkebile, with PressPlay's "ignoretimescale"): Hashtable tweens run by a component on the target, with callbacks by name.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType {
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInOutCubic,
		easeInOutQuart,
		easeInOutSine,
		easeInExpo,
		easeOutExpo,
		easeInCirc,
		easeInOutCirc,
		linear,
		easeInBack,
		easeOutBack,
		easeInOutBack,
		easeOutElastic
	}

	public enum LoopType {
		none,
		loop,
		pingPong
	}

	private Hashtable _args;
	private string _type;
	private string _method;
	private float _time;
	private float _delay;
	private EaseType _easeType;
	private LoopType _loopType;
	private bool _isLocal;
	private bool _useRealTime;
	private bool _started;
	private bool _running;
	private bool _looping;
	private bool _reverse;
	private bool _disposed;
	private float _startAt;
	private float _runningTime;
	private float _percentage;
	private float _lastRealTime;
	private object _from;
	private object _to;
	private Vector3 _applied;

	#region static calls
	public static void Init(GameObject target) {
		// iTween warms the object up with an empty MoveBy; nothing here needs warming up.
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		_Launch(target, _Clean(args), "move", "to");
	}

	public static void MoveAdd(GameObject target, Hashtable args) {
		_Launch(target, _Clean(args), "move", "add");
	}

	public static void MoveFrom(GameObject target, Hashtable args) {
		args = _Clean(args);
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		Vector3 now = local ? target.transform.localPosition : target.transform.position;
		Vector3 from = _Vector(args, "position", now);
		if(local) {
			target.transform.localPosition = from;
		}
		else {
			target.transform.position = from;
		}
		args["position"] = now;
		_Launch(target, args, "move", "to");
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		_Launch(target, _Clean(args), "scale", "to");
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleFrom(GameObject target, Hashtable args) {
		args = _Clean(args);
		Vector3 now = target.transform.localScale;
		target.transform.localScale = _Vector(args, "scale", now);
		args["scale"] = now;
		_Launch(target, args, "scale", "to");
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		_Launch(target, _Clean(args), "rotate", "to");
	}

	public static void RotateBy(GameObject target, Hashtable args) {
		_Launch(target, _Clean(args), "rotate", "by");
	}

	public static void ShakePosition(GameObject target, Hashtable args) {
		_Launch(target, _Clean(args), "shake", "position");
	}

	public static void ShakeScale(GameObject target, Hashtable args) {
		_Launch(target, _Clean(args), "shake", "scale");
	}

	public static void ValueTo(GameObject target, Hashtable args) {
		args = _Clean(args);
		if(!args.Contains("onupdate") || !args.Contains("from") || !args.Contains("to")) {
			Debug.LogError("iTween Error: ValueTo() requires an 'onupdate' callback function and a 'from' and 'to' property.");
			return;
		}
		object from = args["from"];
		// Only float, Vector3 and Color values pass this check, whereas iTween's ValueTo also
		// interpolates Vector2 and Rect.
		if(!(from is float || from is Vector3 || from is Color)) {
			Debug.LogError("iTween Error: ValueTo() only works with interpolating Vector3s, floats, ints and Colors!");
			return;
		}
		if(!args.Contains("easetype")) {
			args["easetype"] = EaseType.linear;
		}
		_Launch(target, args, "value", "to");
	}

	public static void AudioTo(GameObject target, Hashtable args) {
		args = _Clean(args);
		if(!args.Contains("easetype")) {
			args["easetype"] = EaseType.linear;
		}
		_Launch(target, args, "audio", "to");
	}

	public static void Stop(GameObject target) {
		foreach(iTween tween in target.GetComponents<iTween>()) {
			tween._Dispose();
		}
	}

	/// <summary>Stops the tweens whose type and method begin with <paramref name="type"/> ("ScaleTo", "move"...).</summary>
	public static void Stop(GameObject target, string type) {
		foreach(iTween tween in target.GetComponents<iTween>()) {
			if((tween._type + tween._method).StartsWith(type, StringComparison.OrdinalIgnoreCase)) {
				tween._Dispose();
			}
		}
	}

	public static Hashtable Hash(params object[] args) {
		if(args.Length % 2 != 0) {
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable table = new Hashtable(args.Length / 2);
		for(int i = 0; i < args.Length; i += 2) {
			table.Add(args[i], args[i + 1]);
		}
		return table;
	}

	/// <summary>As iTween's CleanArgs: keys in lower case, ints and doubles as floats.</summary>
	private static Hashtable _Clean(Hashtable args) {
		Hashtable clean = new Hashtable(args.Count);
		foreach(DictionaryEntry entry in args) {
			object value = entry.Value;
			if(value is int) {
				value = (float)(int)value;
			}
			else if(value is double) {
				value = (float)(double)value;
			}
			clean[entry.Key.ToString().ToLower()] = value;
		}
		return clean;
	}

	private static Vector3 _Vector(Hashtable args, string key, Vector3 basis) {
		if(args.Contains(key)) {
			// A Transform stored under this key fails the cast here, whereas iTween accepts a
			// Transform as well as a Vector3 for position, scale and rotation.
			return (Vector3)args[key];
		}
		if(args.Contains("x")) {
			basis.x = (float)args["x"];
		}
		if(args.Contains("y")) {
			basis.y = (float)args["y"];
		}
		if(args.Contains("z")) {
			basis.z = (float)args["z"];
		}
		return basis;
	}

	private static void _Launch(GameObject target, Hashtable args, string type, string method) {
		iTween tween = target.AddComponent<iTween>();
		tween._args = args;
		tween._type = type;
		tween._method = method;
		tween._time = args.Contains("time") ? (float)args["time"] : 1f;
		tween._delay = args.Contains("delay") ? (float)args["delay"] : 0f;
		tween._isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween._useRealTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween._easeType = (EaseType)_Enum(args["easetype"], typeof(EaseType), EaseType.easeOutExpo);
		tween._loopType = (LoopType)_Enum(args["looptype"], typeof(LoopType), LoopType.none);
	}

	private static object _Enum(object value, Type type, object fallback) {
		if(value == null || value.GetType() == type) {
			return value ?? fallback;
		}
		try {
			return Enum.Parse(type, (string)value, true);
		}
		catch(Exception) {
			Debug.LogWarning("iTween: Unsupported " + type.Name + " supplied! Default will be used.");
			return fallback;
		}
	}
	#endregion

	#region the running tween
	private void Start() {
		if(_args == null) {
			// a copy made by Instantiate carries no tween
			Destroy(this);
			return;
		}
		if(_delay > 0f) {
			_startAt = Time.time + _delay;
		}
		else {
			_TweenStart();
		}
	}

	private void Update() {
		if(_disposed) {
			return;
		}
		if(!_started) {
			// the delay counts in game time, as iTween's WaitForSeconds does
			if(Time.time >= _startAt) {
				_TweenStart();
			}
			return;
		}
		if(!_running) {
			return;
		}
		if(_reverse ? _percentage > 0f : _percentage < 1f) {
			_Apply();
			_Callback("onupdate");
			_UpdatePercentage();
		}
		else {
			_TweenComplete();
		}
	}

	private void _TweenStart() {
		_started = true;
		_Callback("onstart");
		if(_disposed) {
			return;
		}
		if(!_looping) {
			_ConflictCheck();
			_GenerateTargets();
		}
		_lastRealTime = Time.realtimeSinceStartup;
		_running = !_disposed;
	}

	private void _UpdatePercentage() {
		_runningTime += _useRealTime ? Time.realtimeSinceStartup - _lastRealTime : Time.deltaTime;
		_lastRealTime = Time.realtimeSinceStartup;
		_percentage = _reverse ? 1f - _runningTime / _time : _runningTime / _time;
	}

	private void _TweenComplete() {
		_running = false;
		_percentage = _percentage > 0.5f ? 1f : 0f;
		_Apply();
		if(_type == "value") {
			_Callback("onupdate");
		}
		if(_loopType == LoopType.none) {
			_Dispose();
		}
		else {
			if(_loopType == LoopType.loop) {
				_percentage = 0f;
				_Apply();
			}
			else {
				_reverse = !_reverse;
			}
			_runningTime = 0f;
			_looping = true;
			_started = false;
			_startAt = Time.time + _delay;
			if(_delay <= 0f) {
				_TweenStart();
			}
		}
		_Callback("oncomplete");
	}

	private void _Dispose() {
		_disposed = true;
		_running = false;
		Destroy(this);
	}

	/// <summary>A new tween of the same kind replaces a running one, unless both are the same, when the new one gives way.</summary>
	private void _ConflictCheck() {
		if(_type == "value") {
			return;
		}
		foreach(iTween other in GetComponents<iTween>()) {
			if(other == this || other._disposed) {
				continue;
			}
			if(other._type == "value") {
				return;
			}
			if(other._running && other._type == _type) {
				if(other._method != _method) {
					return;
				}
				if(_SameArgs(other._args)) {
					_Dispose();
				}
				else {
					other._Dispose();
				}
				return;
			}
		}
	}

	private bool _SameArgs(Hashtable other) {
		if(other.Count != _args.Count) {
			return false;
		}
		foreach(DictionaryEntry entry in _args) {
			if(!other.Contains(entry.Key) || !Equals(other[entry.Key], entry.Value)) {
				return false;
			}
		}
		return true;
	}

	private void _GenerateTargets() {
		_applied = Vector3.zero;
		switch(_type + _method) {
			case "moveto":
				_from = _isLocal ? transform.localPosition : transform.position;
				_to = _Vector(_args, "position", (Vector3)_from);
				break;
			case "moveadd":
				_from = Vector3.zero;
				_to = _Vector(_args, "amount", Vector3.zero);
				break;
			case "scaleto":
				_from = transform.localScale;
				_to = _Vector(_args, "scale", (Vector3)_from);
				break;
			case "rotateto":
				Vector3 angles = _isLocal ? transform.localEulerAngles : transform.eulerAngles;
				Vector3 target = _Vector(_args, "rotation", angles);
				_from = angles;
				_to = new Vector3(_Shortest(angles.x, target.x), _Shortest(angles.y, target.y), _Shortest(angles.z, target.z));
				break;
			case "rotateby":
				_from = Vector3.zero;
				_to = _Vector(_args, "amount", Vector3.zero) * 360f;
				break;
			case "shakeposition":
				_from = _isLocal ? transform.localPosition : transform.position;
				_to = _Vector(_args, "amount", Vector3.zero);
				break;
			case "shakescale":
				_from = transform.localScale;
				_to = _Vector(_args, "amount", Vector3.zero);
				break;
			case "audioto":
				// Only an AudioSource on this object is used, whereas iTween first takes one
				// passed under an "audiosource" argument.
				AudioSource source = GetComponent<AudioSource>();
				if(source == null) {
					Debug.LogError("iTween Error: AudioTo requires an AudioSource.");
					_Dispose();
					return;
				}
				_from = new Vector2(source.volume, source.pitch);
				_to = new Vector2(_args.Contains("volume") ? (float)_args["volume"] : source.volume, _args.Contains("pitch") ? (float)_args["pitch"] : source.pitch);
				break;
			default:
				_from = _args["from"];
				_to = _args["to"];
				break;
		}
	}

	/// <summary>The end angle reached the short way round, as iTween's clerp does.</summary>
	private static float _Shortest(float start, float end) {
		if(end - start < -180f) {
			return start + (360f - start) + end;
		}
		if(end - start > 180f) {
			return start - ((360f - end) + start);
		}
		return end;
	}

	private void _Apply() {
		Vector3 shake;
		switch(_type + _method) {
			case "moveto":
				if(_isLocal) {
					transform.localPosition = (Vector3)_Current();
				}
				else {
					transform.position = (Vector3)_Current();
				}
				break;
			case "moveadd":
				// The move is always in the object's own space here and in the rotateby case
				// below, whereas iTween reads a "space" argument for MoveAdd and RotateBy and uses
				// Space.Self only when it is absent.
				transform.Translate((Vector3)_Current() - _applied);
				_applied = (Vector3)_Current();
				break;
			case "scaleto":
				transform.localScale = (Vector3)_Current();
				break;
			case "rotateto":
				if(_isLocal) {
					transform.localRotation = Quaternion.Euler((Vector3)_Current());
				}
				else {
					transform.rotation = Quaternion.Euler((Vector3)_Current());
				}
				break;
			case "rotateby":
				transform.Rotate((Vector3)_Current() - _applied);
				_applied = (Vector3)_Current();
				break;
			case "shakeposition":
				shake = _Shake();
				if(_isLocal) {
					transform.localPosition = (Vector3)_from + shake;
				}
				else {
					transform.position = (Vector3)_from + shake;
				}
				break;
			case "shakescale":
				transform.localScale = (Vector3)_from + _Shake();
				break;
			case "audioto":
				AudioSource source = GetComponent<AudioSource>();
				if(source != null) {
					Vector2 v = (Vector2)_Current();
					source.volume = v.x;
					source.pitch = v.y;
				}
				break;
			default:
				_args["onupdateparams"] = _Current();
				break;
		}
	}

	/// <summary>The value at the current percentage; the end value itself once complete.</summary>
	private object _Current() {
		if(_percentage == 1f) {
			return _to;
		}
		if(_from is Vector3) {
			Vector3 a = (Vector3)_from;
			Vector3 b = (Vector3)_to;
			return new Vector3(_Ease(a.x, b.x), _Ease(a.y, b.y), _Ease(a.z, b.z));
		}
		if(_from is Vector2) {
			Vector2 a = (Vector2)_from;
			Vector2 b = (Vector2)_to;
			return new Vector2(_Ease(a.x, b.x), _Ease(a.y, b.y));
		}
		if(_from is Color) {
			Color a = (Color)_from;
			Color b = (Color)_to;
			return new Color(_Ease(a.r, b.r), _Ease(a.g, b.g), _Ease(a.b, b.b), _Ease(a.a, b.a));
		}
		return _Ease((float)_from, (float)_to);
	}

	/// <summary>A random offset within the amount, shrinking to nothing as the shake ends.</summary>
	private Vector3 _Shake() {
		Vector3 amount = (Vector3)_to * (1f - _percentage);
		return new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z));
	}

	private float _Ease(float start, float end) {
		return start + (end - start) * _Curve(_percentage);
	}

	/// <summary>Robert Penner's easing equations, as iTween has them, from 0 to 1.</summary>
	private float _Curve(float t) {
		const float s = 1.70158f;
		switch(_easeType) {
			case EaseType.easeInQuad:
				return t * t;
			case EaseType.easeOutQuad:
				return -t * (t - 2f);
			case EaseType.easeInOutQuad:
				t *= 2f;
				return t < 1f ? 0.5f * t * t : -0.5f * ((t - 1f) * (t - 3f) - 1f);
			case EaseType.easeInOutCubic:
				t *= 2f;
				return t < 1f ? 0.5f * t * t * t : 0.5f * ((t - 2f) * (t - 2f) * (t - 2f) + 2f);
			case EaseType.easeInOutQuart:
				t *= 2f;
				return t < 1f ? 0.5f * t * t * t * t : -0.5f * ((t - 2f) * (t - 2f) * (t - 2f) * (t - 2f) - 2f);
			case EaseType.easeInOutSine:
				return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeInExpo:
				return Mathf.Pow(2f, 10f * (t - 1f));
			case EaseType.easeOutExpo:
				return -Mathf.Pow(2f, -10f * t) + 1f;
			case EaseType.easeInCirc:
				return -(Mathf.Sqrt(1f - t * t) - 1f);
			case EaseType.easeInOutCirc:
				t *= 2f;
				return t < 1f ? -0.5f * (Mathf.Sqrt(1f - t * t) - 1f) : 0.5f * (Mathf.Sqrt(1f - (t - 2f) * (t - 2f)) + 1f);
			case EaseType.easeInBack:
				return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBack:
				t -= 1f;
				return t * t * ((s + 1f) * t + s) + 1f;
			case EaseType.easeInOutBack:
				t *= 2f;
				const float s2 = s * 1.525f;
				return t < 1f ? 0.5f * (t * t * ((s2 + 1f) * t - s2)) : 0.5f * ((t - 2f) * (t - 2f) * ((s2 + 1f) * (t - 2f) + s2) + 2f);
			case EaseType.easeOutElastic:
				if(t == 0f || t == 1f) {
					return t;
				}
				return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
			default:
				return Mathf.Clamp01(t);
		}
	}

	private void _Callback(string kind) {
		if(!_args.Contains(kind)) {
			return;
		}
		string method = _args[kind] as string;
		if(method == null) {
			Debug.LogError("iTween Error: Callback method references must be passed as a String!");
			_Dispose();
			return;
		}
		GameObject target = _args.Contains(kind + "target") ? (GameObject)_args[kind + "target"] : gameObject;
		if(target == null) {
			return;
		}
		target.SendMessage(method, _Fit(target, method, _args[kind + "params"]), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>A float handed to a receiver that takes an int (a counting label) arrives as that int.</summary>
	private static object _Fit(GameObject target, string method, object value) {
		// iTween itself hands the params object to SendMessage unchanged, so this conversion to
		// int is the stub's own.
		if(!(value is float)) {
			return value;
		}
		foreach(MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>()) {
			for(Type t = behaviour.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					ParameterInfo[] ps = m.GetParameters();
					if(m.Name == method && ps.Length == 1 && ps[0].ParameterType == typeof(int)) {
						return (int)(float)value;
					}
				}
			}
		}
		return value;
	}
	#endregion
}
