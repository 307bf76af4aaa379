// Stand-in for UnityEngine.Transform (Unity 4): a local position, rotation and scale under a parent.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();
		private Vector3 _localPosition = Vector3.zero;
		private Quaternion _localRotation = Quaternion.identity;
		private Vector3 _localScale = Vector3.one;

		public Vector3 localPosition {
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation {
			get { return _localRotation; }
			set { _localRotation = value._Normalized(); }
		}

		public Vector3 localScale {
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 localEulerAngles {
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position {
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = (_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value)._Normalized(); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale {
			get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
			set {
				Vector3 to = value.normalized;
				Vector3 axis = Vector3.Cross(Vector3.up, to);
				float dot = Mathf.Clamp(Vector3.Dot(Vector3.up, to), -1f, 1f);
				if(axis.sqrMagnitude < 1e-12f) {
					rotation = dot > 0 ? Quaternion.identity : Quaternion.AngleAxis(180f, Vector3.forward);
				}
				else {
					rotation = Quaternion.AngleAxis((float)System.Math.Acos(dot) * Mathf.Rad2Deg, axis.normalized);
				}
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				if(_parent != null) {
					_parent._children.Remove(this);
				}
				_parent = value;
				if(_parent != null) {
					_parent._children.Add(this);
				}
				position = worldPosition;
				rotation = worldRotation;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				_localScale = new Vector3(ps.x == 0 ? 0 : worldScale.x / ps.x, ps.y == 0 ? 0 : worldScale.y / ps.y, ps.z == 0 ? 0 : worldScale.z / ps.z);
			}
		}

		public Transform root {
			get {
				Transform t = this;
				while(t._parent != null) {
					t = t._parent;
				}
				return t;
			}
		}

		public int childCount {
			get { return _children.Count; }
		}

		/// <summary>
		/// An index out of range throws List's ArgumentOutOfRangeException here, where Unity throws
		/// a UnityException reporting the child out of bounds.
		/// </summary>
		public Transform GetChild(int index) {
			return _children[index];
		}

		public Transform Find(string name) {
			Transform t = this;
			foreach(string part in name.Split('/')) {
				if(part.Length == 0) {
					continue;
				}
				Transform next = null;
				foreach(Transform child in t._children) {
					if(child.gameObject.name == part && !IsNull(child)) {
						next = child;
						break;
					}
				}
				if(next == null) {
					return null;
				}
				t = next;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 world = _localRotation * Vector3.Scale(p, _localScale) + _localPosition;
			return _parent == null ? world : _parent.TransformPoint(world);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = _parent == null ? p : _parent.InverseTransformPoint(p);
			local = Quaternion.Inverse(_localRotation) * (local - _localPosition);
			return new Vector3(_localScale.x == 0 ? 0 : local.x / _localScale.x, _localScale.y == 0 ? 0 : local.y / _localScale.y, _localScale.z == 0 ? 0 : local.z / _localScale.z);
		}

		public void Translate(Vector3 translation) {
			position += rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles) {
			_localRotation = _localRotation * Quaternion.Euler(eulerAngles);
		}

		public IEnumerator GetEnumerator() {
			// Enumerates a copy of the child list taken at this call, so reparenting children
			// inside the loop still visits each one once; Unity's enumerator reads the children by
			// index as it goes.
			return _children.ToArray().GetEnumerator();
		}
	}
}
