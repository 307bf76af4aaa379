/// <summary>
/// Holds one tower level: the height the tower must reach, the coin reward and the per-loop height
/// increase used when levels repeat past the last defined one; the constructor sets all of them
/// once.
/// </summary>
public class TowerLevel : DataItem
{
	private int _heightNeeded;
	public int heightNeeded 
	{
		get
		{
			return _heightNeeded;
		}
	}
	
	private int _coinReward;
	public int coinReward 
	{
		get
		{
			return _coinReward;
		}
	}

	private int _loopIncrease;
	public int loopIncrease 
	{
		get
		{
			return _loopIncrease;
		}
	}

	public TowerLevel(string towerLevelIn, int heightNeededIn, int coinRewardIn, int loopIncreaseIn = 0) : base(towerLevelIn) 
	{
		_heightNeeded = heightNeededIn;
		_coinReward = coinRewardIn;
		_loopIncrease = loopIncreaseIn;
	}
}
