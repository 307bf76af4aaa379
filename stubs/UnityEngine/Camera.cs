// Stand-in for UnityEngine.Camera (Unity 4): orthographic screen, viewport and world maths; Render draws nothing.
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		[SerializeField] private float _orthographicSize = 5f;
		[SerializeField] private float _nearClipPlane = 0.3f;
		[SerializeField] private float _depth;
		[SerializeField] private Rect _pixelRect = new Rect(0, 0, Screen.width, Screen.height);
		[SerializeField] private RenderTexture _targetTexture;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach(Camera c in allCameras) {
					if(c.CompareTag("MainCamera")) {
						return c;
					}
				}
				return null;
			}
		}

		/// <summary>Every enabled camera in the scene.</summary>
		public static Camera[] allCameras {
			get {
				List<Camera> found = new List<Camera>();
				foreach(Camera c in FindObjectsOfType<Camera>()) {
					if(c.enabled) {
						found.Add(c);
					}
				}
				return found.ToArray();
			}
		}

		public float orthographicSize { get { return _orthographicSize; } set { _orthographicSize = value; } }
		public float nearClipPlane { get { return _nearClipPlane; } set { _nearClipPlane = value; } }
		public float depth { get { return _depth; } set { _depth = value; } }
		public Rect pixelRect { get { return _pixelRect; } set { _pixelRect = value; } }
		public RenderTexture targetTexture { get { return _targetTexture; } set { _targetTexture = value; } }

		public int pixelWidth {
			get { return (int)_pixelRect.width; }
		}

		public int pixelHeight {
			get { return (int)_pixelRect.height; }
		}

		private float _Aspect() {
			return _pixelRect.height == 0 ? 1f : _pixelRect.width / _pixelRect.height;
		}

		/// <summary>Viewport (0..1 across the pixel rect) to world; z is the distance in front of the camera.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position) {
			Vector3 local = new Vector3((position.x * 2f - 1f) * _orthographicSize * _Aspect(), (position.y * 2f - 1f) * _orthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>Screen pixels to world; z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float w = _pixelRect.width == 0 ? 1f : _pixelRect.width, h = _pixelRect.height == 0 ? 1f : _pixelRect.height;
			return ViewportToWorldPoint(new Vector3((position.x - _pixelRect.x) / w, (position.y - _pixelRect.y) / h, position.z));
		}

		/// <summary>World to screen pixels; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float vx = _orthographicSize == 0 ? 0.5f : local.x / (_orthographicSize * _Aspect()) * 0.5f + 0.5f;
			float vy = _orthographicSize == 0 ? 0.5f : local.y / _orthographicSize * 0.5f + 0.5f;
			return new Vector3(_pixelRect.x + vx * _pixelRect.width, _pixelRect.y + vy * _pixelRect.height, local.z);
		}

		/// <summary>Draws nothing: the target texture keeps its pixels.</summary>
		public void Render() {
		}
	}
}
