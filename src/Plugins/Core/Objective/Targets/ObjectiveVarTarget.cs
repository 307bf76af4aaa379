/*
 * An objective target on a float var, compared with a target value by the chosen comparison type.
 * Initialize records the var's start value and, for a relative target, measures later values from
 * it. It then listens to events named after the var. Progress runs from 0 at the start value to 1
 * at the target.
 */
using UnityEngine;

public class ObjectiveVarTarget : ObjectiveTarget
{
	protected string _varName;
	protected float _targetValue;
	protected ComparisonType _comparisonType;
	protected bool _relative;
	protected float _relativeValue;
	protected float _startValue;
	protected ValueDirection _valueDirection;

	public ObjectiveVarTarget(string varNameIn, float targetValueIn, ComparisonType comparisonTypeIn = ComparisonType.GREATER_THAN_OR_EQUAL, bool relativeIn = false, string replaceTextIn = null, ValueDirection valueDirectionIn = ValueDirection.NONE) : base(replaceTextIn)
	{
		_varName = varNameIn;
		_targetValue = targetValueIn;
		_comparisonType = comparisonTypeIn;
		_relative = relativeIn;
		_valueDirection = valueDirectionIn;
	}

	public string varName
	{
		get {return _varName;}
	}

	public override void Initialize(Objective parentObjectiveIn)
	{
		base.Initialize(parentObjectiveIn);

		_startValue = VarManager.Instance.GetVarFloat(_varName);

		if(_relative) {_relativeValue = _startValue;}

		EventManager.Instance.AddEventListener(_varName, _HandleVarChange);
	}

	private float _GetValue(float varValue)
	{
		// With relative set, a var at 25 that started at 10 counts as 15.
		return _relative ? varValue - _relativeValue : varValue;
	}

	protected override bool _GetIsCompleted()
	{
		float value = _GetValue(VarManager.Instance.GetVarFloat(_varName));

		switch(_comparisonType)
		{
			case ComparisonType.EQUAL:
				// a value that only rises has reached its target once it is past it
				return _valueDirection == ValueDirection.ASCENDING ? value >= _targetValue : value == _targetValue;
			case ComparisonType.NOT_EQUAL: return value != _targetValue;
			case ComparisonType.GREATER_THAN: return value > _targetValue;
			case ComparisonType.GREATER_THAN_OR_EQUAL: return value >= _targetValue;
			case ComparisonType.LESS_THAN: return value < _targetValue;
			case ComparisonType.LESS_THAN_OR_EQUAL: return value <= _targetValue;
		}
		// Reached only by a comparison type that none of the six cases handle.
		return false;
	}

	protected override float _GetProgress()
	{
		if(_GetIsCompleted()) {return 1f;}

		float start = _GetValue(_startValue);
		// A target at or below the start gives no rising progress to measure, so progress reads 0
		// until the target is complete; this also avoids dividing by zero.
		if(_targetValue <= start) {return 0f;}

		// Without relative, start 10, target 30 and value 20 give (20 - 10) / (30 - 10) = 0.5.
		return Mathf.Clamp01((_GetValue(VarManager.Instance.GetVarFloat(_varName)) - start) / (_targetValue - start));
	}
}
