public class ObjectiveStringVarTarget : ObjectiveTarget
{
	private string _varName;
	private string _targetValue;
	private ComparisonType _comparisonType;

	public ObjectiveStringVarTarget(string varNameIn, string targetValueIn, ComparisonType comparisonTypeIn = ComparisonType.EQUAL, string replaceTextIn = null) : base(replaceTextIn)
	{
		_varName = varNameIn;
		_targetValue = targetValueIn;
		_comparisonType = comparisonTypeIn;
	}

	public override void Initialize(Objective parentObjectiveIn)
	{
		base.Initialize(parentObjectiveIn);

		EventManager.Instance.AddEventListener(_varName, _HandleVarChange);
	}

	private void _HandleVarChange(BaseEvent evt)
	{
		if(_GetIsCompleted())
			_TargetCompleted();
		else
			_TargetFailed();
	}

	protected override bool _GetIsCompleted()
	{
		bool equal = VarManager.Instance.GetVar<string>(_varName) == _targetValue;

		return _comparisonType == ComparisonType.NOT_EQUAL ? !equal : equal;
	}
}
