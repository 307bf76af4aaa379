/*
 * Names the two logical operators, AND and OR.
 */
namespace WB.Missions
{
	public enum LogicalOperator
	{
		AND,
		OR
	}
}
