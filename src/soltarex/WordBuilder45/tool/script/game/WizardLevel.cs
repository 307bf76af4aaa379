/// <summary>
/// Holds the fixed data of one wizard level: its index, the id passed to DataItem, a level value
/// and a coin reward. startValue is a public field for callers to fill, and GetName looks up the
/// localized text by id.
/// </summary>
public class WizardLevel : DataItem {
    private int _levelValue;
    private int _coinsReward;
    private int _levelIndex;

    public int startValue;

    public WizardLevel(int levelIndexIn, string levelIdIn, int levelValueIn, int coinsRewardIn) : base(levelIdIn) {
        this._levelValue = levelValueIn;
        this._coinsReward = coinsRewardIn;
        this._levelIndex = levelIndexIn;
    }

    public int levelIndex { get { return this._levelIndex; } }

    public int levelValue { get { return this._levelValue; } }

    public int coinsReward { get { return this._coinsReward; } }

    public string GetName() {
        return Singleton<LanguageManager>.Instance.GetById(this.id);
    }
}
