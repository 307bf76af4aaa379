/*
 * Turns finger gestures into moves of the current brick: a tap rotates it, a drag past a downward
 * threshold makes it drop, and horizontal drag distance becomes whole move steps. Each gesture
 * event first refreshes the brick reference from the brick manager, then routes by gesture type
 * and drag phase. Drag begin records the anchor coordinates that the move handler measures
 * against. Distances are scaled by a DPI factor set in Start. Brick spawn or change events clear
 * the dragging flag, so later drag updates are ignored until a new drag begins.
 */
using UnityEngine;

public class TouchControlManager : MonoBehaviour 
{
	#region Private variables
	
	private const int IPHONE_RETINA_DPI = 326;
	
	private Brick _brick;
	private float _startX;
	private float _startY;
	private float _lowestY;
	
	private bool _movingDown;
	private bool _dragging;
	
	private int _currentTresholdIndex;
	private int _previousDirection;
	private float _previousX;
	private float _timeSinceStartXSet;
	
	/// <summary>
	/// Adjusted pixel distances for each successive horizontal step; once past the last entry, that
	/// last value repeats for every further step.
	/// </summary>
	private int[] tresholds = {33, 55, 35};
	
	private const float MOVE_HOR_TRESHOLD = 35;
	private const float MOVE_HOR_SLOW_TRESHOLD = 20;
	private const float MOVE_DOWN_TRESHOLD = 65;
	private const float MOVE_UP_TRESHOLD = 50;
	private const float MOVE_DOWN_BACK_TRESHOLD = 20;
	
	private float _dpiAdjustmentFactor;
	
	#endregion
	
	// Use this for initialization
	void Start () 
	{
		float dpi = Screen.dpi;
		// Assume retina display normal
		if (dpi == 0f)
		{
			dpi = IPHONE_RETINA_DPI;
		}
		// A 163 dpi screen gives 326 / 163 = 2, which doubles raw pixel distances so the
		// thresholds cover a similar physical length; tablets then halve the factor.
		_dpiAdjustmentFactor = IPHONE_RETINA_DPI / dpi;
		
		// If is ipad then reduce factor 
		bool isTablet = ZoomCamera.IsTablet();
		if (isTablet) 
		{
			_dpiAdjustmentFactor *= 0.5f;
		}
	}
	
	void Update()
	{
		// Time since the finger last moved horizontally; SetBrickPosition re-anchors the
		// horizontal start once this passes 0.5 seconds.
		_timeSinceStartXSet += Time.deltaTime;
	}
	
	void OnEnable() {
		FingerGestures.OnGestureEvent += HandleGestureEvent;
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_CHANGED, _HandleBrickSpawned);
	}
	
	void OnDestroy() {
		RemoveListeners();
	}

	void OnDisable() {
		RemoveListeners();
	}
	
	private void RemoveListeners()
	{
		FingerGestures.OnGestureEvent -= HandleGestureEvent;
		
		if (Singleton<EventManager>.exists) 
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_CHANGED, _HandleBrickSpawned);
		}
	}

	private void _HandleBrickSpawned(BaseEvent evt) {
		_dragging = false;
	}

	void HandleGestureEvent(Gesture gesture) 
	{
		// Refreshed on every gesture, so each handler acts on whichever brick is current at that
		// moment.
		if (Singleton<BrickManager>.Instance.currentBrick == null)
		{
			_brick = null;
		}
		else
		{
			_brick = Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>();
		}
		
		// Tap
		if (gesture is TapGesture) HandleTap( (TapGesture) gesture );
		// Drag
		else if (gesture is DragGesture) 
		{
			DragGesture dragGesture = (DragGesture)gesture;
			
			if (dragGesture.Phase == ContinuousGesturePhase.Started)
			{
				HandleDragBegin( (DragGesture) gesture );
			}
			else if (dragGesture.Phase == ContinuousGesturePhase.Updated)
			{
				HandleDragMove( (DragGesture) gesture );
			}
			else if (dragGesture.Phase == ContinuousGesturePhase.Ended) 
			{
				HandleDragEnd( (DragGesture) gesture );
			}
		}
	}
	
	void HandleTap(TapGesture gesture) 
	{
		if (_brick == null) return;
		
		// Check if selection was on ui button. In that case ignore gesture
		if (gesture.Selection && gesture.Selection.name.Contains("Button"))
		{
			return;
		}
		
		// Taps are ignored while any popup is open.
		if (Singleton<PopupManager>.Instance.openPopupCount > 0)
		{
			return;
		}
		_brick.rotateRight();
	}
	
	void HandleDragBegin(DragGesture gesture) 
	{
		if (_brick == null) return;
		
		// Ignore gesture without fingers
		if (gesture.Fingers.Count == 0) return;
		
		// Resets all drag tracking so that distances are measured from where this finger went
		// down.
		_dragging = true;
		Vector2 pos = gesture.Fingers[0].Position;
		_startX = pos.x;
		_previousX = pos.x;
		_startY = pos.y;
		_lowestY = _startY;
		_movingDown = false;
		_currentTresholdIndex = 0;
		_previousDirection = 0;
		
		SetBrickPosition(pos);
	}
	
	void HandleDragEnd(DragGesture gesture) 
	{
		if (_brick == null) return;
		
		// Ending a drag always turns the fast drop off.
		_brick.setMoveDown(false);
	}

	void HandleDragMove(DragGesture gesture) 
	{
		// Ignore gesture without fingers
		if (_dragging && gesture.Fingers.Count > 0) 
		{
			Vector2 pos = gesture.Fingers[0].Position;
			SetBrickPosition(pos, gesture.DeltaMove);
		}
	}
	
	void SetBrickPosition(Vector2 fingerPos)
	{
		SetBrickPosition(fingerPos, Vector2.zero);
	}
	
	void SetBrickPosition(Vector2 fingerPos, Vector2 deltaMove)
	{
		if (_brick == null) return;
		
		// Negative when the finger is at a lower y than the anchor. For example, at 326 dpi a
		// finger 100 pixels below the anchor gives -100, which is past -65 and starts a drop.
		float deltaY = (fingerPos.y - _startY) * _dpiAdjustmentFactor;
		// If gesture is down movement then drop the block down
		if (deltaY < -MOVE_DOWN_TRESHOLD)
		{
			// The lowest point reached is kept so that moving back up more than
			// MOVE_DOWN_BACK_TRESHOLD from it cancels the drop; that comparison uses raw pixels.
			if (fingerPos.y < _lowestY)
			{
				_lowestY = fingerPos.y;
			}
			_movingDown = true;
			_brick.setMoveDown(true);
			// On a downward move deltaMove.y is negative, so the negation passes a positive
			// amount. On drag begin deltaMove is zero.
			_brick.MoveDown(-deltaMove.y);
		}
		
		if (fingerPos.y > _lowestY + MOVE_DOWN_BACK_TRESHOLD)
		{
			_movingDown = false;
			_brick.setMoveDown(false);
		}
		
		// Dont allow horizontal moves if moving down
		if (_movingDown || deltaY < -MOVE_DOWN_TRESHOLD)
		{
			return;
		}
		
		// Inform brick about the intentation to move
		// Do this for drawing possibility lines etc.
		float fingerIntentationHor = fingerPos.x - _previousX;
		_brick.SendMessage("OnFingerMove", fingerIntentationHor, SendMessageOptions.DontRequireReceiver);
		
		// Get the direction
		int direction = 0;
		if (fingerIntentationHor > 0)
		{
			direction = 1;
		}
		if (fingerIntentationHor < 0)
		{
			direction = -1;
		}
		
		if (fingerIntentationHor != 0)
		{
			_timeSinceStartXSet = 0;
		}
		
		if (direction != 0)
		{
			// A change of direction re-anchors at the last position and restarts the step count,
			// so steps are counted from the turning point.
			if (_previousDirection != direction)
			{
				_startX = _previousX;
				_currentTresholdIndex = 0;
			}
			
			_previousDirection = direction;
		}
		
		_previousX = fingerPos.x;
		
		// If the movement is slow, set new start position
		if (_timeSinceStartXSet > 0.5f)
		{
			_startX = fingerPos.x;
			_currentTresholdIndex = 0;
			_timeSinceStartXSet = 0;
		}
		
		float deltaX = (fingerPos.x - _startX) * _dpiAdjustmentFactor;
		float moveAmount = Mathf.Abs(deltaX);
		
		int moveDirection = deltaX > 0 ? 1 : -1;
		
		int currentTreshold = 0;
		int targetTresholdIndex = 0;
		
		float sum = 0;
		
		// Walks the cumulative thresholds to count the steps the distance covers. For 100: sums 33
		// and 88 fit, 123 does not, so the target is 2. For 200: 33, 88, 123, 158 and 193 fit, 228
		// does not, so the target is 5.
		do
		{
			sum += tresholds[currentTreshold];
			if (sum > moveAmount) break;
			
			if (currentTreshold < tresholds.Length - 1)
			{
				currentTreshold += 1;
			}
			targetTresholdIndex += 1;
		}
		while (true);
		
		// Only steps not yet applied are sent: a count that was 2 and is now 3 moves one step.
		int forward = Mathf.Abs(_currentTresholdIndex - targetTresholdIndex);
		
		_brick.moveHorizontally(forward * Singleton<SettingsManager>.Instance.brickMoveStep * moveDirection);
		_currentTresholdIndex = targetTresholdIndex;
		
		// New horizontal space found
		if (forward > 0) 
		{
			_startY = fingerPos.y;
		}
	}
}
