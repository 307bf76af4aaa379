/*
 * Base for perks that act on spawned bricks. On game start it fills a pool with the numbers 0 to
 * _chance-1. Each brick spawn draws one number at random and removes it, refilling the pool once
 * it is empty. _Executeperk runs on the game's first spawn and whenever 0 is drawn. Subclasses set
 * _chance in _Init.
 */
using System.Collections.Generic;
using UnityEngine;

public class HouseBrickPerk : MonoBehaviour
{
	private bool _firstDone;

	/// <summary>
	/// Pool size set by subclasses. Since 0 sits in the pool exactly once, the perk fires once in
	/// each run of _chance draws; with 10, that is once per 10 spawns.
	/// </summary>
	protected int _chance;
	private List<int> _chances;
	
	private void Start()
	{
		EventManager.Instance.AddEventListener(GameEvent.START_GAME, _HandleGameStart);
		EventManager.Instance.AddEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
		// _chance must be at least 1 before START_GAME fires, because _SetChances reads it then
		// and the draw needs a non-empty pool.
		_Init();
	}
	
	protected virtual void _Init()
	{
		
	}
	
	private void OnDestroy()
	{
		if (EventManager.exists)
		{
			EventManager.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleGameStart);
			EventManager.Instance.RemoveEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
		}
	}
	
	private void _HandleGameStart(BaseEvent evt)
	{
		_firstDone = false;
		_SetChances();
	}
	
	private void _SetChances()
	{
		_chances = new List<int>();
		
		for (int i = 0; i < _chance; i++)
		{
			_chances.Add(i);	
		}
	}
	
	private void _HandleBrickSpawned(BaseEvent evt)
	{
		Brick lastBrick = BrickManager.Instance.currentBrick;
		
		if (lastBrick != null)
		{
			// The integer Random.Range excludes its upper bound, so any remaining pool entry can
			// be picked.
			int rand = _chances[Random.Range(0, _chances.Count)];
			
			_chances.Remove(rand);
			if (_chances.Count == 0)
				_SetChances();
			
			// The first spawn of each game fires no matter what number was drawn.
			if (!_firstDone || rand == 0)
			{
				_firstDone = true;
				_Executeperk(lastBrick);
			}
		}	
	}
	
	protected virtual void _Executeperk(Brick brick)
	{
		
	}
}
