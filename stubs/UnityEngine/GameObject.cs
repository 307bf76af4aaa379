// Stand-in for UnityEngine.GameObject (Unity 4): components, activation, tags, layers, Find, the shortcut properties.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Keeps a game object's components in a list whose first entry is its own Transform, and
	/// registers the object with Engine when it is constructed. AddComponent and activation changes
	/// are reported to Engine, which sends the lifecycle messages. Lookups and Find walk the
	/// Transform hierarchy, and activeInHierarchy checks every ancestor on each read.
	/// </summary>
	public sealed class GameObject : Object {
		internal List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _keepOnLoad;
		internal bool _isAsset;
		private Transform _transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			Engine.Register(this);
		}

		public Transform transform {
			get { return _transform; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return _activeSelf; }
		}

		public bool activeInHierarchy {
			get {
				for(Transform t = _transform; t != null; t = t._parent) {
					if(!t._gameObject._activeSelf) {
						return false;
					}
				}
				return !_destroyed;
			}
		}

		public void SetActive(bool value) {
			if(value == _activeSelf) {
				return;
			}
			bool was = activeInHierarchy;
			_activeSelf = value;
			bool now = activeInHierarchy;
			if(was != now) {
				Engine.ActivationChanged(this, now);
			}
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			c.name = name;
			_components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach(Component c in _components) {
				if(type.IsInstanceOfType(c) && !IsNull(c)) {
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : class {
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(string type) {
			Type t = Engine.FindType(type);
			return t == null ? null : GetComponent(t);
		}

		public Component[] GetComponents(Type type) {
			return _components.FindAll(c => type.IsInstanceOfType(c) && !IsNull(c)).ToArray();
		}

		public T[] GetComponents<T>() where T : class {
			return Array.ConvertAll(GetComponents(typeof(T)), c => c as T);
		}

		public T GetComponentInChildren<T>() where T : class {
			return GetComponentInChildren(typeof(T)) as T;
		}

		public Component GetComponentInChildren(Type type) {
			if(activeInHierarchy) {
				Component c = GetComponent(type);
				if(c != null) {
					return c;
				}
			}
			foreach(Transform child in _transform._children) {
				Component c = child.gameObject.GetComponentInChildren(type);
				if(c != null) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : class {
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class {
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => c as T);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) {
			List<Component> found = new List<Component>();
			_CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		private void _CollectInChildren(Type type, bool includeInactive, List<Component> found) {
			if(!includeInactive && !activeInHierarchy) {
				return;
			}
			found.AddRange(GetComponents(type));
			foreach(Transform child in _transform._children.ToArray()) {
				child.gameObject._CollectInChildren(type, includeInactive, found);
			}
		}

		public T GetComponentInParent<T>() where T : class {
			for(Transform t = _transform; t != null; t = t._parent) {
				T c = t.gameObject.GetComponent<T>();
				if(c != null) {
					return c;
				}
			}
			return null;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if(!Engine.SendMessage(this, methodName, value, false) && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if(!Engine.SendMessage(this, methodName, parameter, true) && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name) {
			if(name.Contains("/")) {
				bool rooted = name.StartsWith("/");
				string[] parts = name.TrimStart('/').Split('/');
				foreach(GameObject go in Engine.AllObjects()) {
					if(go.transform._parent != null && rooted) {
						continue;
					}
					if(go.name != parts[0] || !go.activeInHierarchy) {
						continue;
					}
					Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
					if(t != null && t.gameObject.activeInHierarchy) {
						return t.gameObject;
					}
				}
				return null;
			}
			foreach(GameObject go in Engine.AllObjects()) {
				if(go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// An unknown tag just gives an empty array here, whereas Unity throws for a tag not
			// defined in its tag settings.
			return Engine.AllObjects().FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}
	}

	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver
	}
}
