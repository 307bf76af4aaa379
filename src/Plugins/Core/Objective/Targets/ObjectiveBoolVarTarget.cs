/// <summary>
/// An objective target met while a bool var equals, or with NOT_EQUAL differs from, a value.
/// </summary>
public class ObjectiveBoolVarTarget : ObjectiveEqualityVarTarget<bool>
{
	public ObjectiveBoolVarTarget(string varNameIn, bool targetValueIn, ComparisonType comparisonTypeIn = ComparisonType.EQUAL, string replaceTextIn = null) : base(varNameIn, targetValueIn, comparisonTypeIn, replaceTextIn)
	{
	}
}
