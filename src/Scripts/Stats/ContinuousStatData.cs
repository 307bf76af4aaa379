using UnityEngine;

// A var that changes during a round (height, score, streak...): its best in the round, best overall and total.
public class ContinuousStatData : StatData
{
	public ContinuousStatData(string varName, bool splitPerWorld, bool splitPerLevel) : base(varName, splitPerWorld, splitPerLevel, new string[] { StatName._MAX_IN_GAME, StatName._MAX_OVERALL, StatName._NEW_MAX_OVERALL, StatName._TOTAL })
	{
	}
}
