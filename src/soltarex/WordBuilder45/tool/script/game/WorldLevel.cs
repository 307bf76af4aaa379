/*
 * One level of a world: the star value needed, its coin reward and optional var effects. DoLevelUp
 * sets each effect to its target, then adds the coin reward to both "CoinsEarnedForLevelUp" and
 * "Coins". startValue is filled in by World's constructor as the running sum of the earlier
 * levels' values.
 */
using System.Collections.Generic;

public class WorldLevel : DataItem {
    private int _levelValue;
    private int _coinsReward;
    private List<VarTarget> _effects;

    public int startValue;

    public WorldLevel(string idIn, int levelValueIn, int coinsRewardIn, List<VarTarget> effectsIn = null) : base(idIn) {
        this._levelValue = levelValueIn;
        this._effects = effectsIn;
        this._coinsReward = coinsRewardIn;
    }

    public int levelValue { get { return this._levelValue; } }

    public int coinsReward { get { return this._coinsReward; } }

    public List<VarTarget> effects { get { return this._effects; } }

    public void DoLevelUp() {
        // A null effect list is allowed and skips straight to the coin reward.
        if(this._effects != null) {
            foreach (VarTarget varTarget in this._effects) {
                varTarget.SetToTarget();
            }
        }

        Singleton<VarManager>.Instance.AddToVar<int>("CoinsEarnedForLevelUp", this.coinsReward);
        Singleton<VarManager>.Instance.AddToVar<int>("Coins", this.coinsReward);
    }

    public string GetName() {
        return Singleton<LanguageManager>.Instance.GetById(this.id);
    }
}
