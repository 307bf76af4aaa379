/*
 * Places bricks automatically in a fixed pattern. On game start and after each placed brick it
 * picks the next brick type and a horizontal offset. When a brick spawns, the offset is added to
 * the current brick's local x. Reset sets the pattern index back to 0, and listeners added in
 * Start are removed in OnDestroy.
 */
using UnityEngine;

public class AutoBuilder : MonoBehaviour
{
	int _autoBuildIndex = 0;
	float _brickXPos = 0;

	void Start()
	{
		EventManager.Instance.AddEventListener(GameEvent.START_GAME, _HandleGameStart);
		EventManager.Instance.AddEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
		EventManager.Instance.AddEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
		EventManager.Instance.AddEventListener(GameEvent.RESET_GAME, _HandleReset);
	}

	void OnDestroy()
	{
		if(EventManager.exists)
		{
			EventManager.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleGameStart);
			EventManager.Instance.RemoveEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
			EventManager.Instance.RemoveEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
			EventManager.Instance.RemoveEventListener(GameEvent.RESET_GAME, _HandleReset);
		}
	}

	void _SetNextBrick()
	{
		// Positions 0–2 of each five-step cycle use brick 3 at x offsets -2, 0 or 2 from index mod
		// 3. Positions 3–4 use brick 0 at -2 or 2 from index mod 2. For example, index 3 gives
		// brick 0 at (1*4)-2 = 2.
		if((_autoBuildIndex % 5) < 3)
		{
			VarManager.Instance.SetVar<int>("NextBrick", 3);
			_brickXPos = (_autoBuildIndex % 3 * 2) - 2;
		}
		else
		{
			VarManager.Instance.SetVar<int>("NextBrick", 0);
			_brickXPos = (_autoBuildIndex % 2 * 4) - 2;
		}

		_autoBuildIndex++;

		// Index 1 is skipped, so after a reset the sequence runs 0, 2, 3, and so on. The brick for
		// index 1 (type 3 at offset 0) is never chosen.
		if(_autoBuildIndex == 1) {_autoBuildIndex++;}
	}

	void _HandleGameStart(BaseEvent evt)
	{
		_SetNextBrick();

		// Auto-build sets DropSpeedSpeedUp to 25 at the start of every game.
		VarManager.Instance.SetVar<float>("DropSpeedSpeedUp", 25);
	}

	void _HandleBrickPlaced(BaseEvent evt)
	{
		_SetNextBrick();
	}

	void _HandleBrickSpawned(BaseEvent evt)
	{
		Brick currentBrick = BrickManager.Instance.currentBrick;
		Vector3 currentBrickPos = currentBrick.transform.localPosition;
		currentBrickPos.x += _brickXPos;
		currentBrick.transform.localPosition = currentBrickPos;
	}

	void _HandleReset(BaseEvent evt)
	{
		// Only the index is reset. The last offset stays in place until the next _SetNextBrick
		// call.
		_autoBuildIndex = 0;
	}
}
