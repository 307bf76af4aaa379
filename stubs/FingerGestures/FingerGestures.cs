// Stand-in for FingerGestures 3.x (William Ravaine): the global gesture event, raised for the taps, drags and swipes the host hands it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour {
	public class Finger {
		private Vector2 _position;

		internal Finger(Vector2 position) {
			_position = position;
		}

		public Vector2 Position {
			get { return _position; }
		}
	}

	public interface IFingerList {
		int Count { get; }
		Finger this[int index] { get; }
	}

	private class FingerList : IFingerList {
		private List<Finger> _fingers = new List<Finger>();

		public FingerList(Vector2 position) {
			_fingers.Add(new Finger(position));
		}

		public int Count {
			get { return _fingers.Count; }
		}

		public Finger this[int index] {
			get { return _fingers[index]; }
		}
	}

	public enum SwipeDirection {
		Right,
		Left,
		Up,
		Down,
		UpperLeftDiagonal,
		UpperRightDiagonal,
		LowerRightDiagonal,
		LowerLeftDiagonal
	}

	/// <summary>Without a screen that reports its dpi, FingerGestures takes a desktop's 96.</summary>
	private const float DESKTOP_SCREEN_STANDARD_DPI = 96f;

	public static event Action<Gesture> OnGestureEvent;

	static FingerGestures() {
		Engine.Resetting += delegate {
			OnGestureEvent = null;
		};
	}

	public static Vector2 Convert(Vector2 v, DistanceUnit fromUnit, DistanceUnit toUnit) {
		float dpi = Screen.dpi > 0f ? Screen.dpi : DESKTOP_SCREEN_STANDARD_DPI;
		float from = fromUnit == DistanceUnit.Inches ? dpi : 1f;
		float to = toUnit == DistanceUnit.Inches ? dpi : 1f;
		return v * (from / to);
	}

	#region the host's gestures
	/// <summary>A tap at a screen position: raises OnGestureEvent, then sends OnTap to the object under the finger.</summary>
	public static void Tap(Vector2 screenPosition) {
		TapGesture gesture = new TapGesture();
		gesture.Set(screenPosition, _ObjectAt(screenPosition));
		_Raise(gesture);
		if(gesture.Selection != null) {
			gesture.Selection.SendMessage("OnTap", gesture, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>A drag from the middle of the screen by a delta in pixels: Started, Updated and Ended.</summary>
	public static void Drag(Vector2 delta) {
		Vector2 start = _Middle();
		_Raise(new DragGesture(start, ContinuousGesturePhase.Started, Vector2.zero));
		_Raise(new DragGesture(start + delta, ContinuousGesturePhase.Updated, delta));
		_Raise(new DragGesture(start + delta, ContinuousGesturePhase.Ended, Vector2.zero));
	}

	/// <summary>A swipe from the middle of the screen in a direction.</summary>
	public static void Swipe(SwipeDirection direction) {
		SwipeGesture gesture = new SwipeGesture(direction);
		gesture.Set(_Middle(), null);
		_Raise(gesture);
	}

	private static void _Raise(Gesture gesture) {
		if(OnGestureEvent != null) {
			OnGestureEvent(gesture);
		}
	}

	private static Vector2 _Middle() {
		return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
	}

	/// <summary>The object whose collider is under a screen position, seen through the main camera.</summary>
	private static GameObject _ObjectAt(Vector2 screenPosition) {
		Camera camera = Camera.main;
		if(camera == null) {
			return null;
		}
		Vector3 origin = camera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, camera.nearClipPlane));
		RaycastHit hit;
		if(Physics.Raycast(new Ray(origin, camera.transform.forward), out hit)) {
			return hit.collider.gameObject;
		}
		return null;
	}

	internal static IFingerList OneFinger(Vector2 position) {
		return new FingerList(position);
	}
	#endregion
}
