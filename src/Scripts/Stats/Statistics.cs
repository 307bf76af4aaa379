/*
 * Keeps gameplay statistics up to date by listening to EventManager events and updating per-game
 * and running values. Callers register stat records in three Hashtables: continuous vars track a
 * per-game maximum, count vars count matching events, and multiplier vars call Multiply whenever
 * their source var changes. START_GAME and RESET_GAME zero the per-game values. END_GAME adds
 * elapsed play time and hands each record to UpdateMaxValue. Brick events adjust streak and tower
 * counters in VarManager. The object survives scene loads, so registrations and listeners last for
 * the whole session until it is destroyed.
 */
using UnityEngine;

public class StatisticsManager : Singleton<StatisticsManager> {
  /// <summary>
  /// Time.time, in seconds, at the last START_GAME; only read while _started is true.
  /// </summary>
  private float _startTime;
  /// <summary>
  /// Set on START_GAME and cleared on END_GAME, so play time is added at most once per started game
  /// even if END_GAME arrives twice.
  /// </summary>
  private bool _started = false;
  /// <summary>
  /// ContinuousStatData records keyed by the variable name, which is also the event name their
  /// listener is attached to.
  /// </summary>
  private System.Collections.Hashtable _continousVars = new System.Collections.Hashtable();
  /// <summary>
  /// CountStatData records keyed either by a bare event name or by event name plus "_" plus a data
  /// value.
  /// </summary>
  private System.Collections.Hashtable _countVars = new System.Collections.Hashtable();
  /// <summary>
  /// MultiplierStatData records keyed by the source variable name.
  /// </summary>
  private System.Collections.Hashtable _mulitplierVars = new System.Collections.Hashtable();
  //---------------------------------
  // Lifecycle Functions
  //---------------------------------
  private void Start() {
    // Keeps this manager and its collected stats alive across scene changes.
    DontDestroyOnLoad(transform.gameObject);
    // Listen for events
    Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_GAME, _HandleGameEnd);
    Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_GAME, _HandleGameStart);
    Singleton<EventManager>.Instance.AddEventListener(GameEvent.RESET_GAME, _HandleGameReset);
    Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
    Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_DISCARDED, _HandleBrickDiscarded);
    Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_DROPPED, _HandleBrickDropped);
    Singleton<EventManager>.Instance.AddEventListener(GameEvent.UNDO_USED, _HandleBrickUndone);
  }
  private void OnDestroy() {
    // All removal is skipped once the EventManager singleton no longer exists; otherwise listeners
    // are removed under the same names that were used to register them.
    if (Singleton<EventManager>.exists) {
      Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_GAME, _HandleGameEnd);
      Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleGameStart);
      Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.RESET_GAME, _HandleGameReset);
      Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
      Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_DISCARDED, _HandleBrickDiscarded);
      Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_DROPPED, _HandleBrickDropped);
      Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.UNDO_USED, _HandleBrickUndone);
      foreach (string varName in _continousVars.Keys) {
        Singleton<EventManager>.Instance.RemoveEventListener(varName, _HandleContinousVarChanged);
      }
      foreach (string eventName in _countVars.Keys) {
        Singleton<EventManager>.Instance.RemoveEventListener(eventName, _HandleCountVarEvent);
      }
      foreach (string varName in _mulitplierVars.Keys) {
        Singleton<EventManager>.Instance.RemoveEventListener(varName, _HandleMultiplierVarEvent);
      }
    }
  }

  /// <summary>
  /// The change event for varName must carry a VarData, which _HandleContinousVarChanged reads to
  /// raise the per-game maximum.
  /// </summary>
  public void RegisterContinousVar(string varName, bool splitPerWorldIn=false, bool splitPerLevelIn=false) {
    _continousVars[varName] = new ContinuousStatData(varName, splitPerWorldIn, splitPerLevelIn);
    Singleton<EventManager>.Instance.AddEventListener(varName, _HandleContinousVarChanged);
  }
  /// <summary>
  /// Keyed by eventName, so registering the same event again replaces the earlier record rather
  /// than adding a second counter.
  /// </summary>
  public void RegisterCountVar(string varName, string eventName, bool splitPerWorldIn=false, bool splitPerLevelIn=false) {
    _countVars[eventName] = new CountStatData(varName, eventName, splitPerWorldIn, splitPerLevelIn);
    Singleton<EventManager>.Instance.AddEventListener(eventName, _HandleCountVarEvent);
  }
  // Count an event whose data matches varName, use varName_Count for the count var name
  public void RegisterCountDataVar(string varName, string eventName, bool splitPerWorldIn=false, bool splitPerLevelIn=false) {
    // e.g. varName "Gold" counts into a new int var "Gold_Count", which starts at 0 and is also
    // registered with SaveDataManager.
    var countVarName = varName + "_Count";
    Singleton<VarManager>.Instance.RegisterVar(new VarData<int>(countVarName, 0));
    Singleton<SaveDataManager>.Instance.RegisterVar(countVarName);
    // This composite key matches the one _HandleCountVarEvent builds from evt.type and
    // evt.data.ToString(), so event "E" carrying data "Gold" counts into "Gold_Count".
    _countVars[eventName + "_" + varName] = new CountStatData(countVarName, eventName, splitPerWorldIn, splitPerLevelIn);
    // Several data vars can hang off one event, so the listener is added only once and the handler
    // checks each possible key itself.
    if (!Singleton<EventManager>.Instance.HasEventListener(eventName, _HandleCountVarEvent)) {
      Singleton<EventManager>.Instance.AddEventListener(eventName, _HandleCountVarEvent);
    }
  }
  public void RegisterVarMultiplier(string varName, string varNameTarget, float mult) {
    var newStat = new MultiplierStatData(varName, varNameTarget, mult);
    _mulitplierVars[varName] = newStat;
    // Multiply is called once right away, and again on every later change event of varName.
    newStat.Multiply();
    Singleton<EventManager>.Instance.AddEventListener(varName, _HandleMultiplierVarEvent);
  }
  private void _HandleContinousVarChanged(BaseEvent evt) {
    // Only int and float vars are read; a var of any other type is compared as 0.
    VarData varData = (VarData)evt.data;
    StatData data = (StatData)_continousVars[varData.varName];
    float currentVarValue = 0;
    if (varData.type == typeof(int))
            currentVarValue = ((VarData<int>)varData).val;
        else if (varData.type == typeof(float))
            currentVarValue = ((VarData<float>)varData).val;
    // e.g. the var rising to 7 while _MaxInGame is 5 stores 7, and a later drop to 3 leaves it at
    // 7.
    if (currentVarValue > data.GetStatValue("_MaxInGame")) {
      data.SetStatValue("_MaxInGame", currentVarValue);  
    }
  }
  private void _HandleCountVarEvent(BaseEvent evt) {
    // The bare event key and the event-plus-data key are checked independently, so one event can
    // bump both a plain count and a data count, each by 1 on its plain value and on "_Total".
    if (_countVars.Contains(evt.type)) {
      StatData data = (StatData)_countVars[evt.type];
      data.AddToStatValue(1);
      data.AddToStatValue("_Total", 1);
    }
    // Events without data can only match the bare event key.
    if (evt.data != null) {
      var dataTypeString = evt.type + "_" + evt.data.ToString();
      if (_countVars.Contains(dataTypeString)) {
        StatData data = (StatData)_countVars[dataTypeString];
        data.AddToStatValue(1);
        data.AddToStatValue("_Total", 1);
      }      
    }
  }
  private void _HandleMultiplierVarEvent(BaseEvent evt) {
    VarData varData = (VarData)evt.data;
    MultiplierStatData data = (MultiplierStatData)_mulitplierVars[varData.varName];
    data.Multiply();
  }
  private void _HandleGameEnd(BaseEvent evt) {
    if (_started) {
      // e.g. a game started at Time.time 12.0 and ended at 72.5 adds 60.5 seconds to TimePlayed.
      Singleton<VarManager>.Instance.AddToVar<float>("TimePlayed", (Time.time - _startTime));
      _started = false;
    }
    // Continuous stats pass their per-game maximum suffix to UpdateMaxValue with true; count stats
    // pass an empty suffix with false.
    foreach (StatData data in _continousVars.Values) {
      data.UpdateMaxValue("_MaxInGame", true);
    }
    foreach (StatData data in _countVars.Values) {
      data.UpdateMaxValue(string.Empty, false);
    }
  }

  private void _HandleGameStart(BaseEvent evt) {
    foreach (StatData data in _continousVars.Values) {
      // Only _MaxInGame, _NewMaxOverall and the plain value are zeroed; other suffixes such as
      // "_Total" are left as they are.
      data.SetStatValue("_MaxInGame", 0f);
      data.SetStatValue("_NewMaxOverall", 0f);
      data.SetStatValue(0f);
    }
    // Count stats keep no _MaxInGame, so only _NewMaxOverall and the plain value are cleared.
    foreach (StatData data in _countVars.Values) {
      data.SetStatValue("_NewMaxOverall", 0f);
      data.SetStatValue(0f);
    }
    _started = true;
    _startTime = Time.time;
  }
  /// <summary>
  /// Zeroes the same values as a game start but leaves _started and _startTime alone, so play time
  /// is still measured from the last START_GAME.
  /// </summary>
  private void _HandleGameReset(BaseEvent evt) {
    foreach (StatData data in _continousVars.Values) {
      data.SetStatValue("_MaxInGame", 0f);
      data.SetStatValue("_NewMaxOverall", 0f);
      data.SetStatValue(0f);
    }
    foreach (StatData data in _countVars.Values) {
      data.SetStatValue("_NewMaxOverall", 0f);
      data.SetStatValue(0f);
    }
  }


  // Update our internal stats as well
  private void _HandleBrickPlaced(BaseEvent evt) {
    // Placements count only in INTRO or GAME state; Streak and BricksInTower rise even when the
    // event carries no Brick.
    if (Singleton<StateManager>.Instance.state == "INTRO" || Singleton<StateManager>.Instance.state == "GAME") {
       Singleton<VarManager>.Instance.AddToVar<int>("Streak", 1);
       Singleton<VarManager>.Instance.AddToVar<int>("BricksInTower", 1);
      var brick = (Brick)evt.data;
      if (brick != null) {
        // large is checked before tiny, so a brick flagged as both counts only as large; golden is
        // counted on its own. Only the InTower counters are lowered again on drop or undo, while
        // the Placed totals stay.
        if (brick.large) {
        Singleton<VarManager>.Instance.AddToVar<int>("LargeBricksInTower", 1);
        Singleton<VarManager>.Instance.AddToVar<int>("LargeBricksPlaced", 1);
      } else if (brick.tiny) {
        Singleton<VarManager>.Instance.AddToVar<int>("TinyBricksInTower", 1);
        Singleton<VarManager>.Instance.AddToVar<int>("TinyBricksPlaced", 1);
      }
      if (brick.state == "GOLDEN") {
        Singleton<VarManager>.Instance.AddToVar<int>("GoldenBricksInTower", 1);
        Singleton<VarManager>.Instance.AddToVar<int>("GoldenBricksPlaced", 1);
      }
      }
       
    }
  }
  public void _HandleBrickDiscarded(BaseEvent evt) {
    // Discards outside INTRO and GAME leave the streak intact.
    if (Singleton<StateManager>.Instance.state == "INTRO" || Singleton<StateManager>.Instance.state == "GAME") {
      Singleton<VarManager>.Instance.SetVar<int>("Streak", 0);
    }
  }
  public void _HandleBrickDropped(BaseEvent evt) {
    // Drops reset the streak in any state and take back the in-tower counts that a placement
    // added.
    Singleton<VarManager>.Instance.SetVar<int>("Streak", 0);
    Singleton<VarManager>.Instance.AddToVar<int>("BricksInTower", -1);
    var brick = (Brick)evt.data;
    if (brick != null) {
      if (brick.large) {
        Singleton<VarManager>.Instance.AddToVar<int>("LargeBricksInTower", -1);
      } else if (brick.tiny) {
        Singleton<VarManager>.Instance.AddToVar<int>("TinyBricksInTower", -1);
      }
      if (brick.state == "GOLDEN") {
        Singleton<VarManager>.Instance.AddToVar<int>("GoldenBricksInTower", -1);
      }
    }
  }
  public void _HandleBrickUndone(BaseEvent evt) {
    // Undo lowers the in-tower counters like a drop but leaves Streak unchanged.
    Singleton<VarManager>.Instance.AddToVar<int>("BricksInTower", -1);
    var brick = (Brick)evt.data;
    if (brick != null) {
      if (brick.large) {
        Singleton<VarManager>.Instance.AddToVar<int>("LargeBricksInTower", -1);
      } else if (brick.tiny) {
        Singleton<VarManager>.Instance.AddToVar<int>("TinyBricksInTower", -1);
      }
      if (brick.state == "GOLDEN") {
        Singleton<VarManager>.Instance.AddToVar<int>("GoldenBricksInTower", -1);
      }
    }
  }
}
