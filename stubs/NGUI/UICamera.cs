// Stand-in for NGUI 3.x UICamera: the touch that the host's press and click stand for; nothing is ever hovered.
using UnityEngine;

public class UICamera : MonoBehaviour {
	public class MouseOrTouch {
		public Vector2 pos;
	}

	/// <summary>The touch of the event being sent: the host sets its position before it sends OnPress/OnClick.</summary>
	public static MouseOrTouch currentTouch = new MouseOrTouch();

	static UICamera() {
		Engine.Resetting += delegate { currentTouch = new MouseOrTouch(); };
	}

	public static bool IsHighlighted(GameObject go) {
		return false;
	}
}
