// Stand-in for UnityEngine.Mathf, Random, Time, Debug and LayerMask (Unity 4).
using System;

namespace UnityEngine {
	public struct Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : (v > max ? max : v); }
		public static int Clamp(int v, int min, int max) { return v < min ? min : (v > max ? max : v); }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		/// <summary>
		/// Unity's Repeat clamps its result to the range 0 to length. This stub does not, so float
		/// rounding can give a value just outside that range.
		/// </summary>
		public static float Repeat(float t, float length) { return t - Floor(t / length) * length; }
	}

	// Seeded the same at every engine start, so runs repeat.
	public sealed class Random {
		private static System.Random _random = new System.Random(0);

		internal static void Reset() {
			_random = new System.Random(0);
		}

		public static float value {
			// NextDouble stays below 1, so value and the float Range never reach their upper end,
			// while Unity's value and float Range include both ends.
			get { return (float)_random.NextDouble(); }
		}

		public static float Range(float min, float max) {
			return min + (float)_random.NextDouble() * (max - min);
		}

		public static int Range(int min, int max) {
			return max <= min ? min : _random.Next(min, max);
		}
	}

	public sealed class Time {
		public const float FRAME = 1f / 30f;
		internal static float _time;
		internal static float _realtime;
		internal static float _timeScale = 1f;
		internal static int _frameCount;

		/// <summary>
		/// Each frame counts as a fixed 1/30 s times timeScale, where Unity measures the real time
		/// since the last frame.
		/// </summary>
		public static float deltaTime { get { return FRAME * _timeScale; } }
		public static float time { get { return _time; } }
		public static float realtimeSinceStartup { get { return _realtime; } }
		public static int frameCount { get { return _frameCount; } }

		public static float timeScale {
			get { return _timeScale; }
			set { _timeScale = value; }
		}
	}

	public sealed class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine(message);
		}

	}

	public struct LayerMask {
		private static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Physical", "Top GUI" };

		public static int NameToLayer(string layerName) {
			return Array.IndexOf(_names, layerName);
		}
	}

	public class UnityException : Exception {
		public UnityException(string message) : base(message) {
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) {
		}
	}
}
