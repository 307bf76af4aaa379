// Stand-in for the Unity player itself: the object registry, the lifecycle messages, Invoke,
// coroutines, end-of-frame destruction, Instantiate's copy, scene loading and the frame loop.
// The example host and the tests drive the game through this one driver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Drives every script object in place of the Unity player. GameObject's constructor and
	/// AddComponent report to it, and static lists hold the scene's objects, the woken components,
	/// pending Start calls, Invokes, coroutines and delayed destroys. Each Step advances Time by
	/// one frame, then runs in order: next-frame actions, Start, FixedUpdate, the physics event,
	/// Update, Invokes, coroutines, LateUpdate, end-of-frame coroutines, due destroys, a pending
	/// scene load and a requested quit. Messages are looked up by name through reflection and
	/// cached per type, name and argument count. A script's exception is logged and kept in Errors
	/// while the run goes on, and Reset clears all state between runs.
	/// </summary>
	public static class Engine {
		private class Invocation {
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeat;
		}

		private class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public Coroutine handle = new Coroutine();
			public object wait;
			public float until;
			public int frame;
		}

		private static List<GameObject> _objects = new List<GameObject>();
		private static HashSet<Component> _awoken = new HashSet<Component>();
		private static List<MonoBehaviour> _toStart = new List<MonoBehaviour>();
		private static List<Invocation> _invokes = new List<Invocation>();
		private static List<Routine> _routines = new List<Routine>();
		private static List<KeyValuePair<Object, float>> _toDestroy = new List<KeyValuePair<Object, float>>();
		private static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		private static Dictionary<string, Type> _types = new Dictionary<string, Type>();
		private static int _buildingAsset;
		private static int _loadingScene;
		private static string _pendingScene;
		private static List<Action> _nextFrame = new List<Action>();

		/// <summary>Raised by Reset, so that stand-ins with static state start afresh.</summary>
		public static event Action Resetting;
		/// <summary>Raised at the start of each frame, before any script runs.</summary>
		public static event Action FrameStarting;
		/// <summary>Raised between FixedUpdate and Update: the physics step.</summary>
		public static event Action PhysicsStep;
		/// <summary>Raised at the very end of each frame.</summary>
		public static event Action FrameEnded;

		/// <summary>Every exception that a script threw; Unity logs them and goes on, and so does this.</summary>
		public static List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested;
		// Application.Quit: as in Unity, the frame runs to its end before OnApplicationQuit
		internal static bool _quitAtFrameEnd;

		#region registry
		internal static void Register(GameObject go) {
			if(_buildingAsset > 0) {
				go._isAsset = true;
				return;
			}
			_objects.Add(go);
		}

		internal static List<GameObject> AllObjects() {
			return new List<GameObject>(_objects);
		}

		public static Type FindType(string name) {
			Type t;
			if(!_types.TryGetValue(name, out t)) {
				foreach(Type candidate in typeof(Engine).Assembly.GetTypes()) {
					if(candidate.Name == name || candidate.FullName == name) {
						t = candidate;
						if(candidate.Namespace == null) {
							break;
						}
					}
				}
				_types[name] = t;
			}
			return t;
		}

		/// <summary>Builds an asset (a prefab): its objects live outside the scene and get no messages until they are instantiated.</summary>
		public static GameObject BuildAsset(Func<GameObject> build) {
			_buildingAsset++;
			try {
				return build();
			}
			finally {
				_buildingAsset--;
			}
		}
		#endregion

		#region messages
		private static MethodInfo _FindMethod(Type type, string name, int argCount) {
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if(_methods.TryGetValue(key, out found)) {
				return found;
			}
			for(Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(m.Name == name && !m.IsGenericMethodDefinition && (argCount < 0 || m.GetParameters().Length == argCount)) {
						found = m;
						break;
					}
				}
			}
			_methods[key] = found;
			return found;
		}

		private static object _Invoke(MethodInfo m, object target, object[] args) {
			try {
				return m.Invoke(target, args);
			}
			catch(TargetInvocationException e) {
				Exception inner = e.InnerException ?? e;
				Errors.Add(inner);
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
				return null;
			}
		}

		/// <summary>Calls a method by name on a component, as Unity's messages do; false when there is none.</summary>
		internal static bool TryCall(Component c, string name, object value, bool hasValue, out object result) {
			result = null;
			MethodInfo m = _FindMethod(c.GetType(), name, hasValue ? 1 : 0) ?? _FindMethod(c.GetType(), name, hasValue ? 0 : 1);
			if(m == null) {
				return false;
			}
			ParameterInfo[] ps = m.GetParameters();
			result = _Invoke(m, c, ps.Length == 0 ? null : new object[] { value });
			return true;
		}

		public static object Call(Component c, string name, object[] args) {
			object result;
			if(!TryCall(c, name, args.Length > 0 ? args[0] : null, args.Length > 0, out result)) {
				Debug.LogError("Trying to call method: " + c.GetType().Name + "." + name + " couldn't be called.");
			}
			return result;
		}

		private static void _Message(Component c, string name) {
			object result;
			if(TryCall(c, name, null, false, out result) && result is IEnumerator && c is MonoBehaviour) {
				StartCoroutine((MonoBehaviour)c, (IEnumerator)result, name);
			}
		}

		internal static bool SendMessage(GameObject go, string name, object value, bool broadcast) {
			bool received = false;
			object result;
			foreach(Component c in go._components.ToArray()) {
				if(c is MonoBehaviour && !Object.IsNull(c) && TryCall(c, name, value, value != null, out result)) {
					received = true;
				}
			}
			if(broadcast) {
				foreach(Transform child in go.transform._children.ToArray()) {
					if(child.gameObject.activeInHierarchy) {
						received |= SendMessage(child.gameObject, name, value, true);
					}
				}
			}
			return received;
		}

		/// <summary>Sends a message to every active script in the scene (OnApplicationPause, OnApplicationQuit).</summary>
		public static void SendToAll(string name, object value) {
			foreach(GameObject go in AllObjects()) {
				if(go.activeInHierarchy) {
					SendMessage(go, name, value, false);
				}
			}
		}
		#endregion

		#region lifecycle
		private static void _Awake(Component c) {
			if(_awoken.Contains(c) || Object.IsNull(c)) {
				return;
			}
			_awoken.Add(c);
			if(c is MonoBehaviour) {
				_Message(c, "Awake");
				_toStart.Add((MonoBehaviour)c);
			}
			if(c is Behaviour && ((Behaviour)c)._enabled && c.gameObject.activeInHierarchy && !Object.IsNull(c)) {
				_Message(c, "OnEnable");
			}
		}

		internal static void ComponentAdded(Component c) {
			if(!c.gameObject._isAsset && _loadingScene == 0 && c.gameObject.activeInHierarchy) {
				_Awake(c);
			}
		}

		internal static void ActivationChanged(GameObject go, bool active) {
			if(go._isAsset || _loadingScene > 0) {
				return;
			}
			foreach(Component c in go._components.ToArray()) {
				if(active) {
					if(!_awoken.Contains(c)) {
						_Awake(c);
					}
					else if(c is Behaviour && ((Behaviour)c)._enabled) {
						_Message(c, "OnEnable");
					}
				}
				else if(_awoken.Contains(c)) {
					if(c is Behaviour && ((Behaviour)c)._enabled) {
						_Message(c, "OnDisable");
					}
					if(c is MonoBehaviour) {
						StopCoroutines((MonoBehaviour)c, null);
					}
				}
			}
			foreach(Transform child in go.transform._children.ToArray()) {
				if(child.gameObject._activeSelf) {
					ActivationChanged(child.gameObject, active);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b) {
			if(b.gameObject == null || b.gameObject._isAsset || !_awoken.Contains(b) || !b.gameObject.activeInHierarchy) {
				return;
			}
			_Message(b, b._enabled ? "OnEnable" : "OnDisable");
		}

		internal static void ScheduleDestroy(Object obj, float t) {
			if(Object.IsNull(obj)) {
				return;
			}
			_toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj) {
			if(Object.IsNull(obj)) {
				return;
			}
			if(obj is GameObject) {
				GameObject go = (GameObject)obj;
				bool active = go.activeInHierarchy;
				// as in Unity, a parent's OnDestroy comes before its children's: they are still there
				foreach(Component c in go._components.ToArray()) {
					_DestroyComponent(c, active);
				}
				foreach(Transform child in go.transform._children.ToArray()) {
					DestroyNow(child.gameObject);
				}
				if(go.transform._parent != null) {
					go.transform._parent._children.Remove(go.transform);
				}
				go._destroyed = true;
				_objects.Remove(go);
			}
			else if(obj is Component && !(obj is Transform)) {
				Component c = (Component)obj;
				_DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject._components.Remove(c);
			}
			else {
				obj._destroyed = true;
			}
		}

		private static void _DestroyComponent(Component c, bool active) {
			if(_awoken.Contains(c)) {
				if(active && c is Behaviour && ((Behaviour)c)._enabled) {
					_Message(c, "OnDisable");
				}
				_Message(c, "OnDestroy");
				_awoken.Remove(c);
			}
			c._destroyed = true;
		}
		#endregion

		#region Invoke and coroutines
		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) {
			_invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method) {
			_invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string name) {
			Routine r = new Routine { owner = owner, body = body, name = name };
			if(body == null) {
				r.handle.done = true;
				return r.handle;
			}
			_routines.Add(r);
			_Advance(r);
			return r.handle;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			foreach(Routine r in _routines.ToArray()) {
				if(r.owner == (object)owner && (name == null || r.name == name)) {
					_routines.Remove(r);
				}
			}
		}

		private static void _Advance(Routine r) {
			bool more;
			try {
				more = r.body.MoveNext();
			}
			catch(Exception e) {
				Errors.Add(e);
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				more = false;
			}
			if(!more) {
				_routines.Remove(r);
				r.handle.done = true;
				return;
			}
			object y = r.body.Current;
			r.wait = y;
			r.frame = Time.frameCount;
			if(y is WaitForSeconds) {
				r.until = Time.time + ((WaitForSeconds)y).seconds;
			}
			else if(y is IEnumerator) {
				r.wait = StartCoroutine(r.owner, (IEnumerator)y, null);
			}
		}

		private static bool _Ready(Routine r, bool endOfFrame) {
			if(r.wait is WaitForEndOfFrame) {
				return endOfFrame;
			}
			if(endOfFrame) {
				return false;
			}
			if(r.wait is WaitForSeconds) {
				return Time.time >= r.until;
			}
			if(r.wait is Coroutine) {
				return ((Coroutine)r.wait).done;
			}
			if(r.wait is AsyncOperation) {
				return ((AsyncOperation)r.wait).isDone;
			}
			return Time.frameCount > r.frame;
		}

		private static void _RunRoutines(bool endOfFrame) {
			foreach(Routine r in _routines.ToArray()) {
				if(!_routines.Contains(r)) {
					continue;
				}
				if(Object.IsNull(r.owner) || !r.owner.gameObject.activeInHierarchy) {
					_routines.Remove(r);
					continue;
				}
				if(_Ready(r, endOfFrame)) {
					_Advance(r);
				}
			}
		}

		private static void _RunInvokes() {
			List<Invocation> due = _invokes.FindAll(i => i.time <= Time.time);
			due.Sort((a, b) => a.time.CompareTo(b.time));
			foreach(Invocation i in due) {
				if(!_invokes.Contains(i)) {
					continue;
				}
				if(Object.IsNull(i.target)) {
					_invokes.Remove(i);
					continue;
				}
				if(i.repeat > 0) {
					i.time += i.repeat;
				}
				else {
					_invokes.Remove(i);
				}
				object result;
				if(!TryCall(i.target, i.method, null, false, out result)) {
					Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				}
			}
		}
		#endregion

		#region Instantiate
		internal static GameObject Clone(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = _CloneTree(original, null, map, pairs);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = original.transform.position;
			copy.transform.localRotation = original.transform.rotation;
			foreach(KeyValuePair<Component, Component> pair in pairs) {
				CopyFields(pair.Key, pair.Value, map);
			}
			if(!copy._isAsset) {
				_AwakeTree(copy);
			}
			return copy;
		}

		private static GameObject _CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs) {
			GameObject dst = new GameObject(src.name);
			dst._activeSelf = src._activeSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			if(parent != null) {
				dst.transform._parent = parent;
				parent._children.Add(dst.transform);
			}
			foreach(Component c in src._components) {
				if(c is Transform || Object.IsNull(c)) {
					continue;
				}
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n._gameObject = dst;
				dst._components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach(Transform child in src.transform._children) {
				_CloneTree(child.gameObject, dst.transform, map, pairs);
			}
			return dst;
		}

		private static void _AwakeTree(GameObject go) {
			if(!go.activeInHierarchy) {
				return;
			}
			foreach(Component c in go._components.ToArray()) {
				_Awake(c);
			}
			foreach(Transform child in go.transform._children.ToArray()) {
				_AwakeTree(child.gameObject);
			}
		}

		/// <summary>Copies what Unity serializes (public and [SerializeField] fields), pointing references inside the copy at the copies.</summary>
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map) {
			for(Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) {
						continue;
					}
					if(!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) {
						continue;
					}
					f.SetValue(dst, _CloneValue(f.GetValue(src), map, 0));
				}
			}
		}

		private static object _CloneValue(object v, Dictionary<Object, Object> map, int depth) {
			if(v == null || depth > 8) {
				return v;
			}
			if(v is Object) {
				Object mapped;
				return map != null && map.TryGetValue((Object)v, out mapped) ? mapped : v;
			}
			Type type = v.GetType();
			if(v is Array) {
				Array a = (Array)((Array)v).Clone();
				for(int i = 0; i < a.Length; i++) {
					a.SetValue(_CloneValue(a.GetValue(i), map, depth + 1), i);
				}
				return a;
			}
			if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(type);
				foreach(object item in (IList)v) {
					list.Add(_CloneValue(item, map, depth + 1));
				}
				return list;
			}
			if(type.IsClass && type != typeof(string) && type.IsSerializable && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null && !(v is IEnumerable)) {
				object copy = Activator.CreateInstance(type, true);
				CopyFields(v, copy, map);
				return copy;
			}
			// Anything else comes back unchanged, so the copy shares the very same instance, for
			// example a Dictionary or an object of a class without [Serializable]. Unity copies
			// only what it serializes, so a Unity clone keeps what its own field initializer set
			// for such fields.
			return v;
		}
		#endregion

		/// <summary>Runs an action at the start of the next frame: how the plug-ins' stand-ins answer a call, as the services do, later.</summary>
		public static void NextFrame(Action action) {
			_nextFrame.Add(action);
		}

		#region scenes and the frame loop
		/// <summary>Loads a scene that GameContent defines: every object not kept with DontDestroyOnLoad goes first.</summary>
		public static void LoadScene(string name) {
			foreach(GameObject go in AllObjects()) {
				if(go.transform._parent == null && !go._keepOnLoad && !go._destroyed) {
					DestroyNow(go);
				}
			}
			Type content = FindType("GameContent");
			MethodInfo load = content == null ? null : content.GetMethod("LoadScene", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			if(load == null) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded: no GameContent.LoadScene");
				return;
			}
			List<GameObject> before = AllObjects();
			_loadingScene++;
			try {
				load.Invoke(null, new object[] { name });
			}
			finally {
				_loadingScene--;
			}
			// as in Unity, the scene's scripts wake once the whole scene is there, fields set
			foreach(GameObject go in AllObjects()) {
				if(go.transform._parent == null && !before.Contains(go)) {
					_AwakeTree(go);
				}
			}
		}

		/// <summary>Asks for a scene to be loaded at the end of this frame, as LoadLevelAsync does.</summary>
		public static AsyncOperation LoadSceneAsync(string name) {
			_pendingScene = name;
			_pendingOperation = new AsyncOperation();
			return _pendingOperation;
		}

		private static AsyncOperation _pendingOperation;

		/// <summary>Sends OnApplicationQuit to every script and marks the program as ended.</summary>
		public static void Quit() {
			if(QuitRequested) {
				return;
			}
			SendToAll("OnApplicationQuit", null);
			QuitRequested = true;
		}

		private static bool _Runs(Component c) {
			return c is MonoBehaviour && !Object.IsNull(c) && ((Behaviour)c)._enabled && _awoken.Contains(c) && c.gameObject.activeInHierarchy;
		}

		private static void _RunStarts() {
			while(true) {
				MonoBehaviour next = _toStart.Find(_Runs);
				if(next == null) {
					break;
				}
				_toStart.Remove(next);
				_Message(next, "Start");
			}
			_toStart.RemoveAll(c => Object.IsNull(c));
		}

		private static void _Broadcast(string message) {
			foreach(GameObject go in AllObjects()) {
				foreach(Component c in go._components.ToArray()) {
					if(_Runs(c)) {
						if(_toStart.Contains((MonoBehaviour)c)) {
							_toStart.Remove((MonoBehaviour)c);
							_Message(c, "Start");
						}
						if(_Runs(c)) {
							_Message(c, message);
						}
					}
				}
			}
		}

		/// <summary>Runs one frame of 1/30 s.</summary>
		public static void Step() {
			Time._frameCount++;
			Time._time += Time.deltaTime;
			Time._realtime += Time.FRAME;
			if(FrameStarting != null) {
				FrameStarting();
			}
			List<Action> answers = new List<Action>(_nextFrame);
			_nextFrame.Clear();
			foreach(Action answer in answers) {
				answer();
			}
			_RunStarts();
			// FixedUpdate runs exactly once per Step, in step with the frame. Unity calls it on
			// its own fixed timestep, which can mean zero calls or several calls in one frame.
			_Broadcast("FixedUpdate");
			if(PhysicsStep != null) {
				PhysicsStep();
			}
			_Broadcast("Update");
			_RunInvokes();
			_RunRoutines(false);
			_Broadcast("LateUpdate");
			_RunRoutines(true);
			foreach(KeyValuePair<Object, float> d in _toDestroy.ToArray()) {
				if(d.Value <= Time.time) {
					_toDestroy.Remove(d);
					DestroyNow(d.Key);
				}
			}
			if(_pendingScene != null) {
				string scene = _pendingScene;
				AsyncOperation op = _pendingOperation;
				_pendingScene = null;
				LoadScene(scene);
				op._done = true;
			}
			if(_quitAtFrameEnd) {
				_quitAtFrameEnd = false;
				Quit();
			}
			if(FrameEnded != null) {
				FrameEnded();
			}
		}

		public static void RunFrames(int frames) {
			for(int i = 0; i < frames && !QuitRequested; i++) {
				Step();
			}
		}

		public static void RunSeconds(float seconds) {
			RunFrames(Mathf.CeilToInt(seconds / Time.FRAME - 0.001f));
		}

		/// <summary>Starts the player afresh: no objects, time at zero, the same random seed, every stand-in reset.</summary>
		public static void Reset() {
			foreach(GameObject go in _objects) {
				go._destroyed = true;
				foreach(Component c in go._components) {
					c._destroyed = true;
				}
			}
			_objects.Clear();
			_awoken.Clear();
			_toStart.Clear();
			_invokes.Clear();
			_routines.Clear();
			_toDestroy.Clear();
			_nextFrame.Clear();
			Errors.Clear();
			_pendingScene = null;
			QuitRequested = false;
			_quitAtFrameEnd = false;
			Time._time = 0;
			Time._realtime = 0;
			Time._frameCount = 0;
			Time._timeScale = 1f;
			Random.Reset();
			if(Resetting != null) {
				Resetting();
			}
		}
		#endregion
	}

	public class AsyncOperation : YieldInstruction {
		internal bool _done;

		public bool isDone {
			get { return _done; }
		}

		public float progress {
			// Progress stays at 0.9 until the scene loads at the end of the frame, then becomes 1.
			// Unity's progress instead rises while the scene loads.
			get { return _done ? 1f : 0.9f; }
		}

	}
}
