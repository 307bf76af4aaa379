// Stand-in for UnityEngine.Object (Unity 4): Unity's null rules, Destroy, DontDestroyOnLoad, Instantiate, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		private static int _nextId = 1;
		private int _id = _nextId++;
		internal bool _destroyed;
		private string _name = "";

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		public int GetInstanceID() {
			return _id;
		}

		internal static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o._destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if(an || bn) {
				return an == bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public override bool Equals(object other) {
			return other is Object ? this == (Object)other : (other == null && IsNull(this));
		}

		public override int GetHashCode() {
			return _id;
		}

		public override string ToString() {
			// Unity writes the type with its namespace, as in "Cube (UnityEngine.GameObject)".
			// This stub gives only the short type name, as in "Cube (GameObject)".
			return name + " (" + GetType().Name + ")";
		}

		public static void Destroy(Object obj) {
			Engine.ScheduleDestroy(obj, 0f);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if(go == null && target is Component) {
				go = ((Component)target).gameObject;
			}
			if(go != null) {
				go.transform.root.gameObject._keepOnLoad = true;
			}
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Instantiate((Object)original);
		}

		public static Object Instantiate(Object original) {
			if(original is GameObject) {
				return Engine.Clone((GameObject)original);
			}
			if(original is Component) {
				Component c = (Component)original;
				GameObject copy = Engine.Clone(c.gameObject);
				return copy.GetComponents(c.GetType())[Array.IndexOf(c.gameObject.GetComponents(c.GetType()), c)];
			}
			Object o = (Object)Activator.CreateInstance(original.GetType(), true);
			Engine.CopyFields(original, o, null);
			o.name = original.name + "(Clone)";
			return o;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object o = Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : (o is Component ? ((Component)o).transform : null);
			if(t != null) {
				t.position = position;
				t.rotation = rotation;
			}
			return o;
		}

		public static Object FindObjectOfType(Type type) {
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach(GameObject go in Engine.AllObjects()) {
				if(!go.activeInHierarchy) {
					continue;
				}
				if(type.IsAssignableFrom(typeof(GameObject))) {
					found.Add(go);
				}
				foreach(Component c in go._components) {
					if(type.IsInstanceOfType(c) && !IsNull(c)) {
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		}
	}
}
