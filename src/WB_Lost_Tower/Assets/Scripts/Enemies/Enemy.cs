/*
 * Holds one enemy's id, its optional unlock var and threshold, and its INTRODUCTION_SHOWN flag.
 * The constructor registers that flag, initially false, with VarManager and SaveDataManager.
 */
using UnityEngine;

public class Enemy : DataItem
{
    public const string EVENT_NAME = "EVENT_NAME";

    public const string INTRODUCTION_SHOWN = "INTRODUCTION_SHOWN";

    public Enemy(string enemyIdIn, string unlockVarNameIn = null, int unlockVarValueIn = 0)
        : base(enemyIdIn)
    {
        unlockVarName = unlockVarNameIn;
        unlockVarValue = unlockVarValueIn;
        VarManager.Instance.RegisterVar<bool>(new VarData<bool>(enemyIdIn + INTRODUCTION_SHOWN, false));
        SaveDataManager.Instance.RegisterVar(enemyIdIn + INTRODUCTION_SHOWN);
        SaveDataManager.Instance.RegisterSaveEvent(enemyIdIn + INTRODUCTION_SHOWN);
    }

    public string unlockVarName
    {
        get; private set;
    }

    public int unlockVarValue
    {
        get; private set;
    }

    public bool unlocked {
		get {
            if (unlockVarName == null)
            {
				return true;
            }
            // Example: with unlockVarValue 3, the enemy unlocks once the var reads 3.0 or more.
            return VarManager.Instance.GetVarFloat(unlockVarName) >= unlockVarValue;
        }
	}
}
