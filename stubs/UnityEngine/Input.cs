// Stand-in for UnityEngine.Input and KeyCode (Unity 4): keys that the host presses for one frame; each comes up in the frame after it.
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

		static Input() {
			Engine.FrameEnded += _EndFrame;
			Engine.Resetting += _Clear;
		}

		private static void _EndFrame() {
			HashSet<KeyCode> up = _up;
			_up = _down;
			_down = up;
			_down.Clear();
		}

		private static void _Clear() {
			_down.Clear();
			_up.Clear();
		}

		public static bool GetKeyDown(KeyCode key) {
			return _down.Contains(key);
		}

		/// <summary>A key that was down in the frame before this one comes up in this one.</summary>
		public static bool GetKeyUp(KeyCode key) {
			return _up.Contains(key);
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

		/// <summary>Host: the key goes down in the next frame (and up in the frame after it).</summary>
		public static void SetKeyDown(KeyCode key) {
			_down.Add(key);
		}
	}
}
