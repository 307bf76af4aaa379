/// <summary>
/// Pairs a var name with a value to apply later. The generic subclass's SetToTarget writes that
/// value through VarManager.SetVar, while the base version does nothing.
/// </summary>
public class VarTarget
{
	protected string _varName;
	public VarTarget(string varNameIn)
	{
		_varName = varNameIn;
	}

	public string varName
	{
		get
		{
			return _varName;
		}
	}

	public virtual void SetToTarget() { }
}

public class VarTarget<T> : VarTarget
{
	T _targetValue;

	public VarTarget(string varNameIn, T targetValueIn) : base(varNameIn)
	{
		_targetValue = targetValueIn;
	}

	// applies the targetValue to the variable
	public override void SetToTarget()
	{
		Singleton<VarManager>.Instance.SetVar<T>(_varName, _targetValue);
    }
}
