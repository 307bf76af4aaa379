// How the value of an ObjectiveVarTarget's var moves: NONE or FREE (up and down), ASCENDING (only up).
public enum ValueDirection
{
	NONE,
	FREE,
	ASCENDING
}
