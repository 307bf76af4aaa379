// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity 4): messages, Invoke, coroutines.
using System;
using System.Collections;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject _gameObject;

		public GameObject gameObject {
			get { return _gameObject; }
		}

		public Transform transform {
			get { return _gameObject.transform; }
		}

		public override string name {
			get { return _gameObject != null ? _gameObject.name : base.name; }
			set {
				if(_gameObject != null) {
					_gameObject.name = value;
				}
				base.name = value;
			}
		}

		public bool CompareTag(string t) {
			return _gameObject.tag == t;
		}

		public T GetComponent<T>() where T : class {
			return _gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : class {
			return _gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() where T : class {
			return _gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : class {
			return _gameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class {
			return _gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			_gameObject.SendMessage(methodName, value, options);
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

	public class Behaviour : Component {
		[SerializeField]
		internal bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if(_enabled == value) {
					return;
				}
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) {
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke() {
			Engine.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName) {
			Engine.CancelInvoke(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			object routine = Engine.Call(this, methodName, value == null ? new object[0] : new object[] { value });
			return Engine.StartCoroutine(this, (IEnumerator)routine, methodName);
		}

		public void StopAllCoroutines() {
			Engine.StopCoroutines(this, null);
		}
	}

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}
}
