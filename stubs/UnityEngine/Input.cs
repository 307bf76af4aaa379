// Stand-in for UnityEngine.Input and KeyCode (Unity 4): keys that the host presses for one frame.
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

		static Input() {
			Engine.FrameEnded += _Clear;
			Engine.Resetting += _Clear;
		}

		private static void _Clear() {
			_down.Clear();
		}

		public static bool GetKeyDown(KeyCode key) {
			return _down.Contains(key);
		}

		/// <summary>The host only presses keys: none comes up.</summary>
		public static bool GetKeyUp(KeyCode key) {
			return false;
		}

		/// <summary>The arrow keys down in this frame, as Unity's default input settings map them.</summary>
		public static float GetAxisRaw(string axisName) {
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
	}
}
