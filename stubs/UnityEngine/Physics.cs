// Stand-in for UnityEngine's physics types (Unity 4): no solver; box bounds, sweeps, raycasts, gravity and contact messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Unity also offers Interpolate and Extrapolate. This stub has only None, and its step never
	/// interpolates.
	/// </summary>
	public enum RigidbodyInterpolation {
		None
	}

	/// <summary>
	/// Only Discrete exists here, while Unity also has continuous modes.
	/// </summary>
	public enum CollisionDetectionMode {
		Discrete
	}

	/// <summary>
	/// The step here never reads friction or bounciness. A body that hits a box only loses the part
	/// of its velocity that runs into the box's face.
	/// </summary>
	public class PhysicMaterial : Object {
		public float staticFriction = 0.6f;
		public float dynamicFriction = 0.6f;
		public float bounciness;
	}

	public struct Ray {
		internal Vector3 _origin;
		internal Vector3 _direction;

		public Ray(Vector3 origin, Vector3 direction) {
			_origin = origin;
			_direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }

		public Transform transform {
			get { return collider == null ? null : collider.transform; }
		}
	}

	public struct ContactPoint {
		public Vector3 point { get; internal set; }
	}

	/// <summary>
	/// Unity's Collision also carries the other object's rigidbody, gameObject, transform and
	/// relative velocity. Here there is only the collider and one contact point at the middle of
	/// the overlap.
	/// </summary>
	public class Collision {
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public class Rigidbody : Component {
		[SerializeField] private float _mass = 1f;
		[SerializeField] private float _drag;
		[SerializeField] private float _angularDrag = 0.05f;
		[SerializeField] private bool _useGravity = true;
		[SerializeField] private bool _isKinematic;
		[SerializeField] private RigidbodyInterpolation _interpolation;
		[SerializeField] private CollisionDetectionMode _collisionDetectionMode;
		private Vector3 _velocity;
		private Vector3 _angularVelocity;
		internal Vector3 _force;

		static Rigidbody() {
			Physics._Init();
		}

		public float mass { get { return _mass; } set { _mass = value; } }
		public float drag { get { return _drag; } set { _drag = value; } }
		public float angularDrag { get { return _angularDrag; } set { _angularDrag = value; } }
		public bool useGravity { get { return _useGravity; } set { _useGravity = value; } }
		public RigidbodyInterpolation interpolation { get { return _interpolation; } set { _interpolation = value; } }
		public CollisionDetectionMode collisionDetectionMode { get { return _collisionDetectionMode; } set { _collisionDetectionMode = value; } }
		public Vector3 velocity { get { return _velocity; } set { _velocity = value; } }
		public Vector3 angularVelocity { get { return _angularVelocity; } set { _angularVelocity = value; } }

		public bool isKinematic {
			get { return _isKinematic; }
			set {
				_isKinematic = value;
				if(value) {
					_velocity = Vector3.zero;
					_angularVelocity = Vector3.zero;
				}
			}
		}

		/// <summary>A force over the next physics step (ForceMode.Force).</summary>
		public void AddForce(Vector3 force) {
			_force += force;
		}

		/// <summary>As AddForce: without a solver the body does not turn.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) {
			_force += force;
		}

		/// <summary>The nearest box in the way of this body's boxes moved along direction, within distance.</summary>
		public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float distance) {
			List<RaycastHit> hits = Physics._Sweep(this, direction, distance);
			hitInfo = new RaycastHit();
			if(hits.Count == 0) {
				return false;
			}
			hitInfo = hits[0];
			foreach(RaycastHit h in hits) {
				if(h.distance < hitInfo.distance) {
					hitInfo = h;
				}
			}
			return true;
		}

		/// <summary>Every box in the way of this body's boxes moved along direction, within distance (one hit per box).</summary>
		public RaycastHit[] SweepTestAll(Vector3 direction, float distance) {
			return Physics._Sweep(this, direction, distance).ToArray();
		}
	}

	public class Collider : Component {
		[SerializeField] private bool _enabled = true;
		[SerializeField] private bool _isTrigger;
		[SerializeField] private PhysicMaterial _material;

		static Collider() {
			Physics._Init();
		}

		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool isTrigger { get { return _isTrigger; } set { _isTrigger = value; } }

		public PhysicMaterial material {
			get {
				if(_material == null) {
					_material = new PhysicMaterial();
					_material.name = name + " (Instance)";
				}
				return _material;
			}
			set { _material = value; }
		}

		/// <summary>The world-space box around the collider.</summary>
		public virtual Bounds bounds {
			// Only BoxCollider gives a real box. Any other collider here is a point at its
			// position, where Unity gives the bounds of its shape.
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		internal Rigidbody _AttachedRigidbody() {
			return _gameObject.GetComponentInParent<Rigidbody>();
		}

		internal bool _Live() {
			return !IsNull(this) && _enabled && !_gameObject._isAsset && _gameObject.activeInHierarchy;
		}
	}

	public class BoxCollider : Collider {
		[SerializeField] private Vector3 _center = Vector3.zero;
		[SerializeField] private Vector3 _size = Vector3.one;

		public Vector3 center { get { return _center; } set { _center = value; } }
		public Vector3 size { get { return _size; } set { _size = value; } }

		/// <summary>The box's eight corners through the transform, enclosed in an axis-aligned box.</summary>
		public override Bounds bounds {
			get {
				Vector3 e = _size * 0.5f;
				Bounds b = new Bounds(transform.TransformPoint(_center), Vector3.zero);
				for(int i = 0; i < 8; i++) {
					Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
					b.Encapsulate(transform.TransformPoint(_center + corner));
				}
				return b;
			}
		}
	}

	public static class Physics {
		private const int _DEFAULT_RAYCAST_LAYERS = ~(1 << 2);
		private const float _CONTACT_OFFSET = 0.01f;
		private const float _EPSILON = 0.001f;

		private class Contact {
			public Component receiver;
			public Collider own;
			public Collider other;
			public bool trigger;
			public Vector3 point;

			public string Key {
				get { return receiver.GetInstanceID() + "/" + other.GetInstanceID() + (trigger ? "T" : "C"); }
			}
		}

		private static Dictionary<string, Contact> _contacts = new Dictionary<string, Contact>();

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		/// <summary>
		/// This value is kept and reset but never read, since there is no solver. In Unity it sets
		/// the solver's iteration count.
		/// </summary>
		public static int solverIterationCount = 6;

		static Physics() {
			Engine.PhysicsStep += _Step;
			Engine.Resetting += _Reset;
		}

		internal static void _Init() {
		}

		private static void _Reset() {
			gravity = new Vector3(0f, -9.81f, 0f);
			solverIterationCount = 6;
			_contacts.Clear();
		}

		#region queries
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			return Raycast(ray._origin, ray._direction, out hitInfo, float.PositiveInfinity, _DEFAULT_RAYCAST_LAYERS);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			return Raycast(ray._origin, ray._direction, out hitInfo, distance, _DEFAULT_RAYCAST_LAYERS);
		}

		/// <summary>The nearest collider box the ray enters within distance, on a layer of layerMask; a box holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			bool found = false;
			Vector3 d = direction.normalized;
			foreach(Collider c in _LiveColliders()) {
				if((layerMask & (1 << c.gameObject.layer)) == 0) {
					continue;
				}
				// Boxes are world axis-aligned bounds, so a rotated box is tested as the larger
				// box around it, where Unity casts against the turned box itself.
				Bounds b = c.bounds;
				float t;
				Vector3 normal;
				if(b.Contains(origin) || !_SweepBox(new Bounds(origin, Vector3.zero), d, b, out t, out normal)) {
					continue;
				}
				if(t <= distance && (!found || t < hitInfo.distance)) {
					found = true;
					hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t, normal = normal };
				}
			}
			return found;
		}

		internal static List<RaycastHit> _Sweep(Rigidbody body, Vector3 direction, float distance) {
			Dictionary<Collider, RaycastHit> nearest = new Dictionary<Collider, RaycastHit>();
			Vector3 d = direction.normalized;
			List<Collider> all = _LiveColliders();
			foreach(Collider own in all) {
				if(own.isTrigger || own._AttachedRigidbody() != body) {
					continue;
				}
				Bounds a = own.bounds;
				foreach(Collider other in all) {
					if(other.isTrigger || other._AttachedRigidbody() == body) {
						continue;
					}
					Bounds b = other.bounds;
					float t;
					Vector3 normal;
					if(!_SweepBox(a, d, b, out t, out normal) || t > distance) {
						continue;
					}
					RaycastHit known;
					if(nearest.TryGetValue(other, out known) && known.distance <= t) {
						continue;
					}
					Bounds moved = new Bounds(a.center + d * t, a.size);
					nearest[other] = new RaycastHit { collider = other, distance = t, point = _Meeting(moved, b), normal = normal };
				}
			}
			return new List<RaycastHit>(nearest.Values);
		}

		/// <summary>The distance along d at which box a first meets box b; boxes that overlap at the start do not count.
		/// Across the motion, boxes that only touch do not meet (a brick slides over the one below), except along a flat side.</summary>
		private static bool _SweepBox(Bounds a, Vector3 d, Bounds b, out float t, out Vector3 normal) {
			t = 0f;
			normal = Vector3.zero;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			int axis = -1;
			Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
			for(int i = 0; i < 3; i++) {
				if(Mathf.Abs(d[i]) < 1e-6f) {
					if(!_Overlap(a0[i], a1[i], b0[i], b1[i], -_EPSILON)) {
						return false;
					}
					continue;
				}
				float tin = d[i] > 0 ? (b0[i] - a1[i]) / d[i] : (b1[i] - a0[i]) / d[i];
				float tout = d[i] > 0 ? (b1[i] - a0[i]) / d[i] : (b0[i] - a1[i]) / d[i];
				if(tin > enter) {
					enter = tin;
					axis = i;
				}
				if(tout < exit) {
					exit = tout;
				}
			}
			if(axis < 0 || enter > exit - _EPSILON || enter < -_EPSILON) {
				return false;
			}
			t = Mathf.Max(0f, enter);
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0 ? -1f : 1f;
			normal = n;
			return true;
		}

		/// <summary>Whether two spans overlap by more than -margin (a negative margin asks for a real overlap); a flat span only needs to touch.</summary>
		private static bool _Overlap(float a0, float a1, float b0, float b1, float margin) {
			if(a1 - a0 < _EPSILON || b1 - b0 < _EPSILON) {
				margin = Mathf.Max(margin, _EPSILON);
			}
			return a0 <= b1 + margin && b0 <= a1 + margin;
		}

		/// <summary>The middle of where two touching boxes meet.</summary>
		private static Vector3 _Meeting(Bounds a, Bounds b) {
			Vector3 lo = Vector3.Max(a.min, b.min), hi = Vector3.Min(a.max, b.max);
			return (lo + hi) * 0.5f;
		}
		#endregion

		#region the physics step
		private static List<Collider> _LiveColliders() {
			List<Collider> found = new List<Collider>();
			foreach(GameObject go in Engine.AllObjects()) {
				if(!go.activeInHierarchy) {
					continue;
				}
				foreach(Component c in go._components) {
					if(c is Collider && ((Collider)c)._Live()) {
						found.Add((Collider)c);
					}
				}
			}
			return found;
		}

		/// <summary>Moves the bodies that are not kinematic by gravity, forces and velocity, stopping each at the first box in its way; then sends the contact messages.</summary>
		private static void _Step() {
			// The step advances by the frame's Time.deltaTime rather than by a separate fixed
			// timestep as Unity's physics does. Angular velocity and angular drag are never
			// applied.
			float dt = Time.deltaTime;
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach(GameObject go in Engine.AllObjects()) {
				if(go.activeInHierarchy) {
					foreach(Component c in go._components) {
						if(c is Rigidbody && !Object.IsNull(c)) {
							bodies.Add((Rigidbody)c);
						}
					}
				}
			}
			foreach(Rigidbody body in bodies) {
				Vector3 force = body._force;
				body._force = Vector3.zero;
				if(body.isKinematic || dt <= 0f) {
					continue;
				}
				Vector3 v = body.velocity;
				if(body.useGravity) {
					v += gravity * dt;
				}
				v += force * (dt / Mathf.Max(body.mass, 1e-6f));
				v = v * Mathf.Clamp01(1f - body.drag * dt);
				Vector3 move = v * dt;
				if(move.sqrMagnitude > 1e-12f) {
					RaycastHit hit;
					if(body.SweepTest(move, out hit, move.magnitude)) {
						move = move.normalized * hit.distance;
						float into = Vector3.Dot(v, hit.normal);
						if(into < 0) {
							v -= hit.normal * into;
						}
					}
					body.transform.position += move;
				}
				body.velocity = v;
			}
			_UpdateContacts();
		}

		/// <summary>Boxes that meet: OnCollisionEnter/Exit to the body (or static collider) on each side when one side has a body that is not kinematic;
		/// OnTriggerEnter/Exit to the trigger's object and its body when either is a trigger and one side has a body.</summary>
		private static void _UpdateContacts() {
			List<Collider> all = _LiveColliders();
			Dictionary<Collider, Bounds> bounds = new Dictionary<Collider, Bounds>();
			Dictionary<Collider, Rigidbody> bodies = new Dictionary<Collider, Rigidbody>();
			foreach(Collider c in all) {
				bounds[c] = c.bounds;
				bodies[c] = c._AttachedRigidbody();
			}
			Dictionary<string, Contact> now = new Dictionary<string, Contact>();
			for(int i = 0; i < all.Count; i++) {
				Collider a = all[i];
				Rigidbody ra = bodies[a];
				if(ra == null) {
					continue;
				}
				for(int j = 0; j < all.Count; j++) {
					Collider b = all[j];
					Rigidbody rb = bodies[b];
					if(ra == rb || (rb != null && j < i)) {
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					if(!trigger && ra.isKinematic && (rb == null || rb.isKinematic)) {
						continue;
					}
					if(!_Meet(bounds[a], bounds[b], trigger ? -_EPSILON : _CONTACT_OFFSET)) {
						continue;
					}
					Vector3 point = _Meeting(bounds[a], bounds[b]);
					_AddContact(now, a, b, ra, trigger, point);
					_AddContact(now, b, a, rb, trigger, point);
				}
			}
			Dictionary<string, Contact> before = _contacts;
			_contacts = now;
			foreach(KeyValuePair<string, Contact> pair in before) {
				Contact c = pair.Value;
				if(!now.ContainsKey(pair.Key) && !Object.IsNull(c.receiver) && !Object.IsNull(c.other)) {
					_Send(c, c.trigger ? "OnTriggerExit" : "OnCollisionExit");
				}
			}
			// Only Enter and Exit are sent. Unity also sends OnCollisionStay and OnTriggerStay on
			// each step that a contact lasts.
			foreach(KeyValuePair<string, Contact> pair in now) {
				if(!before.ContainsKey(pair.Key)) {
					_Send(pair.Value, pair.Value.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
				}
			}
		}

		private static void _AddContact(Dictionary<string, Contact> now, Collider own, Collider other, Rigidbody body, bool trigger, Vector3 point) {
			List<Component> receivers = new List<Component>();
			if(trigger) {
				receivers.Add(own);
				if(body != null && body.gameObject != own.gameObject) {
					receivers.Add(body);
				}
			}
			else {
				receivers.Add(body != null ? (Component)body : own);
			}
			foreach(Component receiver in receivers) {
				Contact c = new Contact { receiver = receiver, own = own, other = other, trigger = trigger, point = point };
				if(!now.ContainsKey(c.Key)) {
					now[c.Key] = c;
				}
			}
		}

		private static void _Send(Contact c, string message) {
			object arg = c.other;
			if(!c.trigger) {
				arg = new Collision { collider = c.other, contacts = new ContactPoint[] { new ContactPoint { point = c.point } } };
			}
			Engine.SendMessage(c.receiver.gameObject, message, arg, false);
		}

		private static bool _Meet(Bounds a, Bounds b, float margin) {
			Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
			for(int i = 0; i < 3; i++) {
				if(!_Overlap(a0[i], a1[i], b0[i], b1[i], margin)) {
					return false;
				}
			}
			return true;
		}
		#endregion
	}
}
