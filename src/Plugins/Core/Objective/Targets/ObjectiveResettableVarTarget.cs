/// <summary>
/// Restarts a var objective whenever any of the given events fires. Listeners are added in the
/// constructor, and each reset re-reads the var into _startValue, and into _relativeValue when
/// relative, so progress is measured from that point.
/// </summary>
public class ObjectiveResettableVarTarget : ObjectiveVarTarget
{
	public ObjectiveResettableVarTarget(string varNameIn, float targetValueIn, string[] resetEventNames, ComparisonType comparisonTypeIn = ComparisonType.GREATER_THAN_OR_EQUAL, bool relativeIn = false, string replaceTextIn = null, ValueDirection valueDirectionIn = ValueDirection.NONE) : base(varNameIn, targetValueIn, comparisonTypeIn, relativeIn, replaceTextIn, valueDirectionIn)
	{
		for(int i = 0; i < resetEventNames.Length; i++)
			EventManager.Instance.AddEventListener(resetEventNames[i], _HandleResetEvent);
	}

	protected void _HandleResetEvent(BaseEvent evt)
	{
		_startValue = VarManager.Instance.GetVarFloat(_varName);

		if(_relative) {_relativeValue = VarManager.Instance.GetVarFloat(_varName);}
	}
}
