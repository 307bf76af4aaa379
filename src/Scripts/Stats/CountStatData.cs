using UnityEngine;

// A var that counts an event (StatisticsManager listens to it): the count in the round, its best overall and the total.
public class CountStatData : StatData
{
	public CountStatData(string varName, string eventName, bool splitPerWorld, bool splitPerLevel) : base(varName, splitPerWorld, splitPerLevel, new string[] { StatName._MAX_OVERALL, StatName._NEW_MAX_OVERALL, StatName._TOTAL })
	{
	}
}
