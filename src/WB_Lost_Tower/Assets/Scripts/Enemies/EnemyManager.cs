/*
 * Schedules enemy events during play from enemies registered per world id. When a Height event
 * arrives in the GAME state, the height has reached _nextEventHeight and no event is running, it
 * picks an enemy and instantiates its event prefab. It tracks that event until the event reports
 * done, then sets the next trigger height a random distance higher. Picks come from a pool
 * refilled only when empty: the first enemy alone while it was never met, otherwise the unlocked
 * enemies of the current world. Init subscribes and resets; game over and game end clean up
 * running events.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class EnemyManager : Singleton<EnemyManager>
{
	Dictionary<string, ArrayList> _worldEnemies = new Dictionary<string, ArrayList>();
	/// <summary>
	/// Chosen enemies are removed from this pool, so each pooled enemy is picked once before a
	/// refill allows repeats.
	/// </summary>
	ArrayList _allowedEnemies = new ArrayList();
	ArrayList _activeEnemies = new ArrayList();
	
	/// <summary>
	/// A new enemy triggers only while this list is empty.
	/// </summary>
	ArrayList _runningEvents = new ArrayList();

    private Enemy _firstEnemy;
    private bool _firstEnemyNeverEncountered;
    private int _enemyCount;
	private float _nextEventHeight;
	/// <summary>
	/// The latest event, until its enemy moves out or it finishes; while it is set, _TriggerEnemy
	/// does nothing.
	/// </summary>
	private InGameEvent _startingEvent;

    private ArrayList _enemies
    {
        get
        {
            // An unknown world yields a fresh empty list, so adding to it changes nothing stored.
            if (_worldEnemies.ContainsKey(WorldManager.Instance.currentWorld.id))
            {
                return _worldEnemies[WorldManager.Instance.currentWorld.id];
            }
            return new ArrayList();
        }
    }

    public ArrayList enemies {
        get	{
            return _enemies;
        }
    }

    void Start()
    {
        // The manager survives scene loads, and its state carries over until a game event resets
        // it.
        DontDestroyOnLoad(transform.gameObject);
    }

    public void Init()		{
		EventManager.Instance.AddEventListener("Height", _HandleHeightChanged);	
		EventManager.Instance.AddEventListener(GameEvent.GAME_OVER, _HandleGameOver);
		EventManager.Instance.AddEventListener(GameEvent.END_GAME, _HandleGameEnd);
        EventManager.Instance.AddEventListener(GameEvent.START_GAME, _HandleGameStart);
		_Reset();
	}

	void OnDestroy ()	{
		if(Singleton<EventManager>.exists)	{
			EventManager.Instance.RemoveEventListener("Height", _HandleHeightChanged);
			EventManager.Instance.RemoveEventListener(GameEvent.GAME_OVER, _HandleGameOver);
			EventManager.Instance.RemoveEventListener(GameEvent.END_GAME, _HandleGameEnd);
			EventManager.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleGameStart);
		}
		// Running events are torn down even when EventManager is already gone.
		_Cleanup();	
	}

    public void RegisterEnemy(string worldId, Enemy enemy)
    {
        if (!_worldEnemies.ContainsKey(worldId))
        {
            _worldEnemies[worldId] = new ArrayList();
        }
        _worldEnemies[worldId].Add(enemy);
    }
    
    private void _Cleanup()	{
        // Iterates a clone because _CleanupEvent removes from _runningEvents.
        var events = _runningEvents.Clone() as ArrayList;
        foreach(InGameEvent inGameEvent in events)	{
            if(inGameEvent != null)	{
                inGameEvent.Cleanup(false);
                _CleanupEvent(inGameEvent);
            }
		}
		_runningEvents = new ArrayList();
		_activeEnemies = new ArrayList();
	}

    private void _HandleGameStart(BaseEvent evt)
    {
        _Reset();
    }

	private void _HandleGameEnd(BaseEvent evt)	{
		_Cleanup();
		_Reset();
    }

	/// <summary>
	/// Game over only clears running events; the pool and trigger height reset at START_GAME or
	/// END_GAME.
	/// </summary>
	private void _HandleGameOver(BaseEvent evt)	{
		_Cleanup();
    }

    private void _Reset()
    {
		// Null makes _UpdateAllowedEnemies rebuild the pool on the next pick.
		_allowedEnemies = null;
        _enemyCount = 0;
		_nextEventHeight = VarManager.Instance.GetVar<int>("EnemyStartHeight");
		_startingEvent = null;
		// Computed only here: true when a first enemy is set and its total end count is 0, and it
		// stays so until the next reset.
		_firstEnemyNeverEncountered = _firstEnemy != null && VarManager.Instance.GetVar<float>(_firstEnemy.id + "_End_Count_Total") == 0f;
    }

	private void _HandleHeightChanged(BaseEvent evt)		{
        if(StateManager.Instance.state == "GAME" &&  VarManager.Instance.GetVar<float>("Height") >= _nextEventHeight && _runningEvents.Count == 0)
			_TriggerEnemy();
	}

    private void _TriggerEnemy()
    {
		// Also blocks while the latest event's enemy has not moved out.
		if(_startingEvent != null)
			return;
        var enemy = _GetNextEnemy();
		if (enemy == null)
		{
			return;
        }
        _enemyCount++;
        _CreateEnemy(enemy);
    }

    private void _CreateEnemy(Enemy enemy)
    {
		// The prefab name is the enemy id followed by Enemy.EVENT_NAME, and the prefab must carry
		// an InGameEvent. Handlers, event height (trigger height plus 3) and enemy are set before
		// its Init.
		var enemyObject = ResourceManager.Instance.InstantiateByName(enemy.id + Enemy.EVENT_NAME);
		var inGameEvent = enemyObject.GetComponent<InGameEvent>();
	    inGameEvent.OnEventDone += _HandleEventDone;
		inGameEvent.OnEnemyMovedOut += _HandleEnemyMovedOut;
		inGameEvent.eventHeight = _nextEventHeight + 3;
		inGameEvent.enemy = enemy;
		inGameEvent.Init();
        _activeEnemies.Add(enemy);
		_runningEvents.Add(inGameEvent);
		_startingEvent = inGameEvent;		
	}

	private Enemy _GetNextEnemy()	{
		_UpdateAllowedEnemies();
		Enemy choice = null;
        var clonedlist = _allowedEnemies.Clone() as ArrayList;

        // Check for introductions
        foreach (Enemy enemy in clonedlist)
        {
            // Any enemy not yet introduced is taken at once, in pool order, skipping the weighted
            // draw; the var name matches the one Enemy registers.
            if (VarManager.Instance.GetVar<bool>(enemy.id + "INTRODUCTION_SHOWN") == false)
            {
                _allowedEnemies.Remove(enemy);
                return enemy;
            }
        }

        // Each enemy weighs (sum of pool counts + 1) minus its own count, so enemies seen less
        // often are likelier, and with non-negative counts every weight is at least 1. Example:
        // counts 0, 2 and 5 give a sum of 7, a max of 8 and weights 8, 6 and 3, out of 17.
        var maxEventCount = 0;
        foreach (Enemy enemy in clonedlist)
        {
            var count = (int)VarManager.Instance.GetVar<float>(enemy.id + "_End_Count_Total");
			maxEventCount += count;
        }
        maxEventCount++;
        
        var totalChance = 0;
        var chances = new ArrayList();
		foreach(Enemy enemy in clonedlist)	{
            var count = (int)VarManager.Instance.GetVar<float>(enemy.id + "_End_Count_Total");
            EnemyChanceStruct enemyChance;
            enemyChance = new EnemyChanceStruct();
            enemyChance.chance = maxEventCount - count;
            enemyChance.enemy = enemy;
            chances.Add(enemyChance);
            totalChance += (int)enemyChance.chance;
		}
		
		// With weights 8, 6 and 3, a random value of 10 is not below 8 but is below 14, so the
		// second enemy is picked. An empty pool gives totalChance 0 and a null choice.
		int random = UnityEngine.Random.Range(0, totalChance);
		int currentCheck = 0;
		foreach(EnemyChanceStruct enemyChance in chances)	{
            currentCheck += (int)enemyChance.chance;
            if (random < currentCheck)
            {
                choice = enemyChance.enemy;
                break;
            }
		}
        if (choice != null)
        {
            _allowedEnemies.Remove(choice);
        }

		return choice;
    }

    private void _UpdateAllowedEnemies()
    {
        // A non-empty pool is kept; it is rebuilt only once drained, or after _Reset sets it to
        // null.
        if (_allowedEnemies != null && _allowedEnemies.Count > 0)
            return;

        _allowedEnemies = new ArrayList();
        // In the first-enemy flow, the pool holds only the first enemy while its _End_Count var is
        // 0.
        if (_firstEnemy != null && _firstEnemyNeverEncountered && VarManager.Instance.GetVar<int>(_firstEnemy.id + "_End_Count") == 0)
        {
            _allowedEnemies.Add(_firstEnemy);
        }
                
        if (_allowedEnemies.Count == 0)
        {
			// Otherwise the pool gets every unlocked enemy of the current world except the one
			// named by ProhibitedInGameEventName.
			var prohibited = VarManager.Instance.GetVar<string>("ProhibitedInGameEventName");
            foreach (Enemy enemy in _enemies)
            {
                if (enemy.unlocked && enemy.id != prohibited)
                {
                    _allowedEnemies.Add(enemy);	
                }
            }
		}
	}
	
	private bool _IsEnemyTypeActive(string type)	{
		foreach(Enemy enemy in _activeEnemies)
			if(enemy.id == type)
            {
				return true;
            }
		return false;
    }

	private void _HandleEnemyMovedOut(InGameEvent inGameEvent)
	{
		inGameEvent.OnEnemyMovedOut -= _HandleEnemyMovedOut;
		// Clearing this alone does not allow a new trigger; _runningEvents still holds the event
		// until it is done.
		_startingEvent = null;
	}

    private void _HandleEventDone(InGameEvent inGameEvent)
    {
		_CleanupEvent(inGameEvent);
		if(inGameEvent.gameObject != null)
			Destroy(inGameEvent.gameObject);
		if(_startingEvent == inGameEvent)
		{
			_startingEvent = null;
		}
		// Example: Height 40 with min 10 and max 15 puts the next trigger at 50 to 54, because the
		// integer Random.Range excludes max.
		_nextEventHeight = VarManager.Instance.GetVar<float>("Height") + UnityEngine.Random.Range(VarManager.Instance.GetVar<int>("EnemyHeightIncreaseMin"), VarManager.Instance.GetVar<int>("EnemyHeightIncreaseMax"));
    }
    
    private void _CleanupEvent(InGameEvent inGameEvent)	{
        inGameEvent.OnEventDone -= _HandleEventDone;
        inGameEvent.OnEnemyMovedOut -= _HandleEnemyMovedOut;
        if(inGameEvent.gameObject != null)
            Destroy(inGameEvent.gameObject);
        _runningEvents.Remove(inGameEvent);
        // Once no event remains, HasActiveEnemies turns false.
        _activeEnemies.Remove(inGameEvent.enemy);
	}

    public bool HasActiveEnemies()
    {
        return _activeEnemies != null && _activeEnemies.Count > 0;
    }

    public Enemy firstEnemy
    {
        get
        {
            return _firstEnemy;
        }
        set
        {
            _firstEnemy = value;
        }
    }

    public bool inFirstEnemyFlow
    {
        get {
            return _firstEnemyNeverEncountered;
        }
    }


    /// <summary>
    /// Searches every world; the first enemy with this id decides, and an unknown id counts as
    /// locked.
    /// </summary>
    public bool getEnemyUnlockedById(string enemyId)
    {
        foreach (ArrayList enemys in _worldEnemies.Values)
        {
            foreach (Enemy enemy in enemys)
            {
                if (enemy.id == enemyId)
                {
                    return enemy.unlocked;
                }
            }
        }
		return false;
    }

    /// <summary>
    /// Returns 0 when no enemy uses this var or no threshold is above 0.
    /// </summary>
    public int getHeighestUnlockValue(string unlockVarName)
    {
        var highestUnlockValue = 0;
        foreach (ArrayList enemies in _worldEnemies.Values)
        {
            foreach (Enemy enemy in enemies)
            {
                if (enemy.unlockVarName == unlockVarName && enemy.unlockVarValue > highestUnlockValue)
                {
                    highestUnlockValue = enemy.unlockVarValue;
                }
            }
        }

        return highestUnlockValue;
    }

	/// <summary>
	/// Null after the latest event's enemy moved out or the event finished.
	/// </summary>
	public InGameEvent currentEnemy	{
		get	{
			return _startingEvent;
		}
	}
}
