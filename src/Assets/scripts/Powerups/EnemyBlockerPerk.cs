/*
 * Perk that blocks the current enemy while it is casting. Availability is recomputed on each
 * related event: it needs a positive count in the selected var, an enemy cast in progress and no
 * player cast effect running. Using the perk sends ENEMY_BLOCKER_USED, then 0.3 seconds later
 * blocks the enemy and spends one charge. Bricks are also tracked as they are placed and removed.
 */
using System.Collections.Generic;

public class EnemyBlockerPerk : Perk
{
	public int undoAmount = 1;
	public int undoAmountUpgrade = 2;

	private List<Brick> _placedBricks;
	private Brick _brickToRemove;

	private bool _playerCasting;
	private bool _enemyCasting;

	protected override int GetPerkLevel()
	{
		return 1;
	}

	/// <summary>
	/// Both casting flags are cleared before _CheckAvailable, so after a reset the perk stays
	/// unavailable until an enemy cast starts.
	/// </summary>
	protected override void _ResetPerk()
	{
		_enemyCasting = false;
		_playerCasting = false;

		_CheckAvailable();

		_placedBricks = new List<Brick>();
	}

	private void _CheckAvailable()
	{
		// Example: count 2, enemy casting, player idle gives available; once the player's cast
		// effect starts it is false until CAST_EFFECT_COMPLETE.
		_available = 
			Singleton<VarManager>.Instance.GetVar<int>(varPicker.selected) > 0 
				&& _enemyCasting
				&& !_playerCasting;
	}
	
	private void Start()
	{
		_placedBricks = new List<Brick>();

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_REMOVED, _HandleBrickRemoved);	
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_GAME, _HandleStartGame);
		Singleton<EventManager>.Instance.AddEventListener(CastEffectEvent.CAST_EFFECT_STARTED, _HandleCastEffectStart);
		Singleton<EventManager>.Instance.AddEventListener(CastEffectEvent.CAST_EFFECT_COMPLETE, _HandleCastEffectComplete);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.INGAME_EVENT_STARTED, _HandleEnemyCastStart);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ENEMY_CAST_DONE, _HandleEnemyCastDone);
		// Listens for the event named after the selected var; when it fires, _HandleVarChanged
		// rechecks availability.
		Singleton<EventManager>.Instance.AddEventListener(varPicker.selected, _HandleVarChanged);
	}

	public override void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_REMOVED, _HandleBrickRemoved);	
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleStartGame);
			Singleton<EventManager>.Instance.RemoveEventListener(CastEffectEvent.CAST_EFFECT_STARTED, _HandleCastEffectStart);
			Singleton<EventManager>.Instance.RemoveEventListener(CastEffectEvent.CAST_EFFECT_COMPLETE, _HandleCastEffectComplete);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.INGAME_EVENT_STARTED, _HandleEnemyCastStart);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ENEMY_CAST_DONE, _HandleEnemyCastDone);
			Singleton<EventManager>.Instance.RemoveEventListener(varPicker.selected, _HandleVarChanged);
		}
	}

	private void _HandleVarChanged(BaseEvent evt)
	{
		_CheckAvailable();
	}

	private void _HandleStartGame(BaseEvent evt)
	{
		_ResetPerk();
	}

	private void _HandleBrickPlaced(BaseEvent evt)
	{
		Brick brick = (Brick)evt.data;
		_placedBricks.Add(brick);
	}
	
	private void _HandleBrickRemoved(BaseEvent evt)
	{
		Brick brick = (Brick)evt.data;
		_placedBricks.Remove(brick);
	}
	
	protected override void _ConsumePerk()
	{
		// Outside the GAME and INTRO states, with no enemy, or during a player cast, the call
		// returns without dispatching or spending anything.
		if(Singleton<StateManager>.Instance.state != "GAME" && Singleton<StateManager>.Instance.state != "INTRO")
			return;

		if(Singleton<EnemyManager>.Instance.currentEnemy == null)
			return;

		if(_playerCasting)
			return;

		if(Singleton<VarManager>.Instance.GetVar<int>(varPicker.selected) > 0)
		{
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ENEMY_BLOCKER_USED, null));

			// The charge is spent only in _DoBlockEnemy; if the enemy is gone by then, nothing is
			// blocked or spent.
			Invoke("_DoBlockEnemy", 0.3f);
		}
	}

	private void _DoBlockEnemy()
	{
		if(Singleton<EnemyManager>.Instance.currentEnemy != null)
		{
			Singleton<EnemyManager>.Instance.currentEnemy.Block();
			Singleton<VarManager>.Instance.AddToVar<int>(varPicker.selected, -1);

			// At zero charges the perk turns unavailable at once, and only a later _CheckAvailable
			// can make it available again.
			if(Singleton<VarManager>.Instance.GetVar<int>(varPicker.selected) == 0)
			{
				_OnPerkConsumed();
			}
		}
	}
		
	protected override void _OnPerkConsumed()
	{
		_available = false;
	}

	/// <summary>
	/// Left empty so UsePerk sends no POWERUP_USED; _ConsumePerk sends ENEMY_BLOCKER_USED instead.
	/// </summary>
	protected override void _DispatchUsedEvent()
	{
	}

	private void _HandleEnemyCastStart(BaseEvent evt)
	{
		_enemyCasting = true;
		_CheckAvailable();
	}

	private void _HandleEnemyCastDone(BaseEvent evt)
	{
		_enemyCasting = false;
		_CheckAvailable();
	}

	private void _HandleCastEffectStart(BaseEvent evt)
	{
		_playerCasting = true;
		_CheckAvailable();
	}

	private void _HandleCastEffectComplete(BaseEvent evt)
	{
		_playerCasting = false;
		_CheckAvailable();
	}
}
