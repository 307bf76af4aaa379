/*
 * Describes one world: its house name, ordered levels, gameplay tuning values and the saved vars
 * it registers on construction. Progress is an int var under the world id that counts finished
 * levels. Stars are under id + "BricksEarned" and the unlock-popup flag is under id +
 * "UnlockShown". previousLevel and currentLevel map that count onto the level list. Unlocking goes
 * through the Objective targets added in the constructor, and unlocked mirrors isCompleted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class World : Objective {
    private string _houseName;
    private List<WorldLevel> _worldLevels;
    private float _dropSpeed;
    private float _windForce;
    private int _enemyStartHeight;
    private int _enemyHeightIncreaseMin;
    private int _enemyHeightIncreaseMax;
    private int _enemyBaseLevel;
    private int _totalLevelValue = 0;

    public World (string worldIdIn, string houseNameIn, List<WorldLevel> worldLevelsIn, ObjectiveTarget[] unlockTargets = null, 
        float dropSpeedIn = 1.5f, float windForceIn = 1.5f, 
        int enemyStartHeightIn = 19, int enemyHeightIncreaseMinIn = 6, 
        int enemyHeightIncreaseMaxIn = 9, int enemyBaseLevelIn = 0) : base(worldIdIn, true) {
        this._houseName = houseNameIn;
        this._worldLevels = worldLevelsIn;
        this._dropSpeed = dropSpeedIn;
        this._windForce = windForceIn;
        this._enemyStartHeight = enemyStartHeightIn;
        this._enemyHeightIncreaseMin = enemyHeightIncreaseMinIn;
        this._enemyHeightIncreaseMax = enemyHeightIncreaseMaxIn;
        this._enemyBaseLevel = enemyBaseLevelIn;
        // Each level's startValue is the sum of the values before it. For values 3, 5 and 4 the
        // startValues are 0, 3 and 8, and the total is 12.
        if(this._worldLevels != null) {
            foreach(WorldLevel worldLevel in this._worldLevels) {
                worldLevel.startValue = this._totalLevelValue;
                this._totalLevelValue += worldLevel.levelValue;
            }
        }

        // Each var is registered with VarManager and also with SaveDataManager, both as a saved
        // var and as a save event.
        Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>(this.id, 0));
        Singleton<SaveDataManager>.Instance.RegisterVar(this.id);
        Singleton<SaveDataManager>.Instance.RegisterSaveEvent(this.id);

        Singleton<VarManager>.Instance.RegisterVar<int>(new VarData<int>(this.id + "BricksEarned", 0));
        Singleton<SaveDataManager>.Instance.RegisterVar(this.id + "BricksEarned");
        Singleton<SaveDataManager>.Instance.RegisterSaveEvent(this.id + "BricksEarned");

        bool hasUnlockTargets = false;
        if(unlockTargets != null) {
            foreach(ObjectiveTarget target in unlockTargets) {
                this.AddTarget(target);
                hasUnlockTargets = true;
            }
        }

        // Without unlock targets the flag defaults to true, so worlds open from the start never
        // count as newly unlocked. With targets it stays false until set.
        Singleton<VarManager>.Instance.RegisterVar<bool>(new VarData<bool>(this.id + "UnlockShown", !hasUnlockTargets));
        Singleton<SaveDataManager>.Instance.RegisterVar(this.id + "UnlockShown");
        Singleton<SaveDataManager>.Instance.RegisterSaveEvent(this.id + "UnlockShown");
    }

    public string houseName { get { return this._houseName; } }

    public float dropSpeed { get { return this._dropSpeed; } }

    public float windForce { get { return this._windForce; } }

    public int enemyStartHeight { get { return this._enemyStartHeight; } }

    public int enemyHeightIncreaseMin { get { return this._enemyHeightIncreaseMin; } }

    public int enemyHeightIncreaseMax { get { return this._enemyHeightIncreaseMax; } }

    public int enemyBaseLevel { get { return this._enemyBaseLevel; } }

    public int totalLevelValue { get { return this._totalLevelValue; } }

    /// <summary>
    /// A null level list counts as zero levels.
    /// </summary>
    public int levelCount { get { if(this._worldLevels == null) { return 0; } return this._worldLevels.Count; } }

    /// <summary>
    /// True once the finished count reaches levelCount, so a world without levels is always
    /// complete.
    /// </summary>
    public bool finalLevelCompleted { get { return Singleton<VarManager>.Instance.GetVar<int>(this.id) >= this.levelCount; } }

    public bool unlocked { get { return this.isCompleted; } }

    public bool unlockShown {
        get { return Singleton<VarManager>.Instance.GetVar<bool>(this.id + "UnlockShown"); }
        set {
            Singleton<VarManager>.Instance.SetVar<bool>(this.id + "UnlockShown", value);
            // The event is dispatched on every set, even if the value did not change.
            Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.WORLD_UNLOCK_SHOWN, this)); 
            
        }
    }

    private WorldLevel _GetWorldLevelByIndex(int index) {
        // An index out of range gives null instead of throwing.
        if(this._worldLevels != null && index >= 0 && index < this._worldLevels.Count) {
            return this._worldLevels[index];
        }
        return null;
    }

    public string GetName() {
        return Singleton<LanguageManager>.Instance.GetById(this.id);
    }

    public WorldLevel previousLevel {
        get {
            // A count of 0 gives index -1, so previousLevel is null before any level is done.
            int levelIndex = Singleton<VarManager>.Instance.GetVar<int>(this.id) - 1;
            return this._GetWorldLevelByIndex(levelIndex);
        }
    }

    public WorldLevel currentLevel {
        get {
            int levelIndex = Singleton<VarManager>.Instance.GetVar<int>(this.id);
            return this._GetWorldLevelByIndex(levelIndex);
        }
    }

    public void DoLevelUp() {
        Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.WORLD_LEVEL_COMPLETED, null));
        // currentLevel must be read before the count is raised below, or the next level's effects
        // and coins would be applied. If every level is already done, currentLevel is null and
        // this throws.
        this.currentLevel.DoLevelUp();
        Singleton<VarManager>.Instance.AddToVar<int>(this.id, 1);
    }
}
