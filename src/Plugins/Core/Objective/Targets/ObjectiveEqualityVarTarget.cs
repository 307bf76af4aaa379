// A target that holds while a var equals (or, with NOT_EQUAL, differs from) a value
public class ObjectiveEqualityVarTarget<T> : ObjectiveTarget
{
	private string _varName;
	private T _targetValue;
	private ComparisonType _comparisonType;

	public ObjectiveEqualityVarTarget(string varNameIn, T targetValueIn, ComparisonType comparisonTypeIn, string replaceTextIn) : base(replaceTextIn)
	{
		_varName = varNameIn;
		_targetValue = targetValueIn;
		_comparisonType = comparisonTypeIn;
	}

	public override void Initialize(Objective parentObjectiveIn)
	{
		base.Initialize(parentObjectiveIn);

		// Listens to events named after the var, so a change in it can complete the target.
		EventManager.Instance.AddEventListener(_varName, _HandleVarChange);
	}

	protected override bool _GetIsCompleted()
	{
		// object.Equals compares by value and treats two nulls as equal, so a null string var
		// matches a null target.
		bool equal = object.Equals(VarManager.Instance.GetVar<T>(_varName), _targetValue);

		// Any comparison type other than NOT_EQUAL, GREATER_THAN for example, counts as EQUAL.
		return _comparisonType == ComparisonType.NOT_EQUAL ? !equal : equal;
	}
}
