/// <summary>
/// Ways to compare a mission value with its target: by ordering or by set membership.
/// </summary>
public enum MissionTargetComparisonType
{
	HIGHER_THAN_OR_EQUAL,
	LOWER_THAN,
	LOWER_THAN_OR_EQUAL,
	IN_SET,
	NOT_IN_SET
}
