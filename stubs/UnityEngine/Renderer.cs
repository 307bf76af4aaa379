// Stand-in for UnityEngine.Renderer and its kin (Unity 4): Material, Mesh, MeshFilter, LineRenderer, ParticleSystem; state only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
	}

	/// <summary>
	/// Only uv and colors are kept. Unity's Mesh also holds vertices, triangles, normals and
	/// bounds, none of which exist here.
	/// </summary>
	public class Mesh : Object {
		private Vector2[] _uv = new Vector2[0];
		private Color[] _colors = new Color[0];

		/// <summary>A copy, as in Unity.</summary>
		public Vector2[] uv {
			get { return (Vector2[])_uv.Clone(); }
			set { _uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		/// <summary>A copy, as in Unity.</summary>
		public Color[] colors {
			get { return (Color[])_colors.Clone(); }
			set { _colors = value == null ? new Color[0] : (Color[])value.Clone(); }
		}
	}

	public class MeshFilter : Component {
		private Mesh _mesh;

		/// <summary>This filter's own mesh: a quad (four corners) until set.</summary>
		public Mesh mesh {
			get {
				if(_mesh == null) {
					_mesh = new Mesh();
					_mesh.name = name + " Instance";
					_mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
				}
				return _mesh;
			}
			set { _mesh = value; }
		}
	}

	public class Renderer : Component {
		[SerializeField] private bool _enabled = true;
		[SerializeField] private Material _material;
		[SerializeField] private bool _castShadows = true;
		[SerializeField] private bool _useLightProbes;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool castShadows { get { return _castShadows; } set { _castShadows = value; } }
		public bool useLightProbes { get { return _useLightProbes; } set { _useLightProbes = value; } }

		public Material material {
			get {
				if(_material == null) {
					_material = new Material();
					_material.name = name + " (Instance)";
				}
				return _material;
			}
			set { _material = value; }
		}

		/// <summary>No mesh is kept: a unit square at the transform, scaled by it.</summary>
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class LineRenderer : Renderer {
		[SerializeField] private bool _useWorldSpace = true;
		private Vector3[] _positions = new Vector3[0];
		private float _startWidth = 1f;
		private float _endWidth = 1f;
		private Color _startColor = Color.white;
		private Color _endColor = Color.white;

		public bool useWorldSpace { get { return _useWorldSpace; } set { _useWorldSpace = value; } }

		public void SetVertexCount(int count) {
			System.Array.Resize(ref _positions, count);
		}

		public void SetPosition(int index, Vector3 position) {
			_positions[index] = position;
		}

		public void SetWidth(float start, float end) {
			_startWidth = start;
			_endWidth = end;
		}

		public void SetColors(Color start, Color end) {
			_startColor = start;
			_endColor = end;
		}
	}

	/// <summary>No simulation: particles that Emit makes stay still for their lifetime (Unity's default 5 s) or until Clear.</summary>
	public class ParticleSystem : Component {
		private const float _LIFETIME = 5f;

		public struct Particle {
			internal float _dies;

			public Vector3 velocity { get; set; }
			public float size { get; set; }
		}

		private bool _playing;
		private List<Particle> _particles = new List<Particle>();

		public int particleCount {
			get {
				_particles.RemoveAll(p => p._dies <= Time.time);
				return _particles.Count;
			}
		}

		/// <summary>
		/// This only sets a flag. No particles are emitted over time as Unity's emission would, so
		/// particleCount grows only through Emit or SetParticles.
		/// </summary>
		public void Play() {
			_playing = true;
		}

		public void Stop() {
			_playing = false;
		}

		public void Clear() {
			_particles.Clear();
		}

		public bool IsAlive() {
			return _playing || particleCount > 0;
		}

		public void Emit(int count) {
			for(int i = 0; i < count; i++) {
				// Each particle gets zero velocity and size 1, where Unity sets them from the
				// system's start settings.
				Particle p = new Particle();
				p.size = 1f;
				p._dies = Time.time + _LIFETIME;
				_particles.Add(p);
			}
		}

		public int GetParticles(Particle[] particles) {
			int n = System.Math.Min(particleCount, particles.Length);
			_particles.CopyTo(0, particles, 0, n);
			return n;
		}

		public void SetParticles(Particle[] particles, int size) {
			_particles.Clear();
			for(int i = 0; i < size && i < particles.Length; i++) {
				_particles.Add(particles[i]);
			}
		}
	}
}
