/// <summary>
/// An objective target met while a string var equals, or with NOT_EQUAL differs from, a value.
/// </summary>
public class ObjectiveStringVarTarget : ObjectiveEqualityVarTarget<string>
{
	public ObjectiveStringVarTarget(string varNameIn, string targetValueIn, ComparisonType comparisonTypeIn = ComparisonType.EQUAL, string replaceTextIn = null) : base(varNameIn, targetValueIn, comparisonTypeIn, replaceTextIn)
	{
	}
}
