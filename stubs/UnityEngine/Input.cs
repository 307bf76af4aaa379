// Stand-in for UnityEngine.Input and KeyCode (Unity 4): keys and axes that the host sets for one frame.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		Space = 32,
		Escape = 27,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}

	public sealed class Input {
		private static HashSet<KeyCode> _down = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _up = new HashSet<KeyCode>();
		private static Dictionary<string, float> _axes = new Dictionary<string, float>();

		static Input() {
			Engine.FrameEnded += _Clear;
			Engine.Resetting += _Clear;
		}

		private static void _Clear() {
			_down.Clear();
			_up.Clear();
			_axes.Clear();
		}

		public static bool GetKeyDown(KeyCode key) {
			return _down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return _up.Contains(key);
		}

		/// <summary>An axis the host set, else the arrow keys down in this frame, as Unity's default input settings map them.</summary>
		public static float GetAxisRaw(string axisName) {
			float value;
			if(_axes.TryGetValue(axisName, out value)) {
				return value;
			}
			if(axisName == "Horizontal") {
				return (_down.Contains(KeyCode.RightArrow) ? 1f : 0f) - (_down.Contains(KeyCode.LeftArrow) ? 1f : 0f);
			}
			if(axisName == "Vertical") {
				return (_down.Contains(KeyCode.UpArrow) ? 1f : 0f) - (_down.Contains(KeyCode.DownArrow) ? 1f : 0f);
			}
			return 0f;
		}

		/// <summary>Host: the key goes down in the next frame (cleared at its end).</summary>
		public static void SetKeyDown(KeyCode key) {
			_down.Add(key);
		}

		/// <summary>Host: the key comes up in the next frame (cleared at its end).</summary>
		public static void SetKeyUp(KeyCode key) {
			_up.Add(key);
		}

		/// <summary>Host: the axis ("Horizontal", "Vertical") holds this value in the next frame (cleared at its end).</summary>
		public static void SetAxisRaw(string axisName, float value) {
			_axes[axisName] = value;
		}
	}
}
