// Stand-in for FingerGestures 3.x's gestures (Gesture, TapGesture, DragGesture, SwipeGesture) and its DistanceUnit.
using UnityEngine;

public class Gesture {
	private FingerGestures.IFingerList _fingers;
	private GameObject _selection;

	internal void Set(Vector2 position, GameObject selection) {
		_fingers = FingerGestures.OneFinger(position);
		_selection = selection;
	}

	public FingerGestures.IFingerList Fingers {
		get { return _fingers; }
	}

	/// <summary>The object under the finger (its collider), or null.</summary>
	public GameObject Selection {
		get { return _selection; }
	}
}

public class DiscreteGesture : Gesture {
}

public enum ContinuousGesturePhase {
	Started,
	Updated,
	Ended
}

public class ContinuousGesture : Gesture {
	private ContinuousGesturePhase _phase;

	internal ContinuousGesture(ContinuousGesturePhase phase) {
		_phase = phase;
	}

	public ContinuousGesturePhase Phase {
		get { return _phase; }
	}
}

public class TapGesture : DiscreteGesture {
}

public class DragGesture : ContinuousGesture {
	private Vector2 _deltaMove;

	internal DragGesture(Vector2 position, ContinuousGesturePhase phase, Vector2 deltaMove) : base(phase) {
		// A drag never has a selection in this stub, whereas FingerGestures gives the object under
		// the finger.
		Set(position, null);
		_deltaMove = deltaMove;
	}

	/// <summary>How far the finger moved since the last update, in pixels.</summary>
	public Vector2 DeltaMove {
		get { return _deltaMove; }
	}
}

public class SwipeGesture : DiscreteGesture {
	private FingerGestures.SwipeDirection _direction;

	internal SwipeGesture(FingerGestures.SwipeDirection direction) {
		_direction = direction;
	}

	public FingerGestures.SwipeDirection Direction {
		get { return _direction; }
	}
}

public enum DistanceUnit {
	Pixels,
	Inches
}
