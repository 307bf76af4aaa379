/*
 * Turns on-screen button flags and the Horizontal and Vertical axes into brick actions each time
 * updateControls runs for the current brick. Horizontal movement auto-repeats: one step on press,
 * another after the initial delay, then one step per repeat delay. Up on the axis rotates right
 * once per press, and down from the axis or the button drives fast descent. Rotation flags are
 * cleared after each call, so one tap gives one rotation.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
	public GameFlow gameLogic;
	public BrickManager brickManager;

	private int _prevHorDir;
	private float _prevMoveTime;
	private int _moveCount;
	private bool verKeyDown;

	private int _left;
	private int _right;
	private int _down;
	private int _rotateLeft;
	private int _rotateRight;

	private bool _prevMoveDown;

	private void Start()
	{
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
	}

	private void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
		}
	}

	private void _HandleBrickSpawned(BaseEvent evt)
	{
		_prevMoveDown = false;
	}

	public void updateControls(Brick brick)
	{
		// Buttons and axis add together, so the right button plus the right key give 2, which
		// doubles the move step; opposite inputs cancel to 0.
		int horDir = -_left + _right;
		horDir += (int)Input.GetAxisRaw("Horizontal");

		if(horDir != 0)
		{
			if(horDir != _prevHorDir)
			{
				_moveCount = 1;
			}
		}
		else
		{
			_moveCount = 0;
		}
		_prevHorDir = horDir;

		float now = Time.realtimeSinceStartup;
		float elapsed = now - _prevMoveTime;

		// A _moveCount of 1 moves at once, 2 waits brickMoveInitialDelay, and higher counts wait
		// brickMoveRepeatDelay, all measured in real time.
		if(_moveCount == 1 
			|| (_moveCount == 2 && elapsed >= Singleton<SettingsManager>.Instance.brickMoveInitialDelay) 
			|| (_moveCount > 2 && elapsed >= Singleton<SettingsManager>.Instance.brickMoveRepeatDelay))
		{
			_prevMoveTime = now;
			brick.moveHorizontally(horDir * Singleton<SettingsManager>.Instance.brickMoveStep);
			_moveCount++;
		}

		int rotateDir = -_rotateLeft + _rotateRight;
		float verAxis = Input.GetAxisRaw("Vertical");

		bool moveDown = false;
		if(_down > 0)
		{
			moveDown = true;
		}

		if(verAxis == -1)
		{
			moveDown = true;
		}

		if(verAxis == 0)
		{
			verKeyDown = false;
		}
		else if(!verKeyDown)
		{
			if(verAxis == 1)
			{
				rotateDir = 1;
			}
			verKeyDown = true;
		}

		if(rotateDir > 0)
		{
			brick.rotateRight();
		}
		else if(rotateDir < 0)
		{
			brick.rotateLeft();
		}

		// setMoveDown is called only when the state changes; BRICK_SPAWNED clears _prevMoveDown so
		// that a held down input is passed on to the new brick.
		if(moveDown != _prevMoveDown)
		{
			_prevMoveDown = moveDown;
			brick.setMoveDown(moveDown);
		}

		if(moveDown)
		{
			brick.MoveDown(5f);
		}

		_rotateLeft = 0;
		_rotateRight = 0;
	}

	public void moveLeftStart()
	{
		_left = 1;
	}

	public void moveLeftStop()
	{
		_left = 0;
	}

	public void moveRightStart()
	{
		_right = 1;
	}

	public void moveRightStop()
	{
		_right = 0;
	}

	public void moveDownStart()
	{
		_down = 1;
	}

	public void moveDownStop()
	{
		_down = 0;
	}

	public void rotateLeft()
	{
		_rotateLeft = 1;
	}

	public void rotateRight()
	{
		_rotateRight = 1;
	}

	public void deleteCurrentBrick()
	{
		brickManager.NextBrick();
	}

	public void pause()
	{
		gameLogic.pause();
	}
}
