/*
 * Works as one step in an analytics parser chain: ParseParameters reads a parameter that an
 * earlier parser set, tests it with _Compare, and may copy a var's value under another name.
 * Nothing changes when the condition key is absent.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// Adds the value of a var as a parameter only when an earlier parameter compares to a target value
// (e.g. the games played, on the first opening of a menu); the compared parameter is removed unless kept.
public class AnalyticsEventConditionalVarParser : AbstractAnalyticsEventParser {
	private string _parameterName;
	private string _varName;
	private string _conditionParameterKey;
	private object _targetValue;
	private ComparisonType _comparisonType;
	private bool _keepConditionParameter;

	public AnalyticsEventConditionalVarParser(string parameterName, string varName, string conditionParameterKey, object targetValue, ComparisonType comparisonType, bool keepConditionParameter) {
		_parameterName = parameterName;
		_varName = varName;
		_conditionParameterKey = conditionParameterKey;
		_targetValue = targetValue;
		_comparisonType = comparisonType;
		_keepConditionParameter = keepConditionParameter;
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		if(parameters.ContainsKey(_conditionParameterKey)) {
			// The var is added only if it exists, so a missing var leaves the parameter out even
			// when the comparison passes.
			if(_Compare(parameters[_conditionParameterKey]) && VarManager.Instance.HasVar(_varName)) {
				parameters[_parameterName] = VarManager.Instance.GetVarString(_varName);
			}

			// Removal happens whether or not the comparison passed, so the condition value reaches
			// the log only when it is kept.
			if(!_keepConditionParameter) {
				parameters.Remove(_conditionParameterKey);
			}
		}

		return base.ParseParameters(evt, parameters);
	}

	private bool _Compare(string value) {
		string target = Convert.ToString(_targetValue);
		float valueNumber;
		float targetNumber;

		// Both sides are compared as numbers when both parse, e.g. "3" with GREATER_THAN and
		// target 2 gives true. Otherwise only EQUAL and NOT_EQUAL fall back to an exact string
		// match, and every ordering type returns false.
		if(float.TryParse(value, out valueNumber) && float.TryParse(target, out targetNumber)) {
			switch(_comparisonType) {
			case ComparisonType.EQUAL:
				return valueNumber == targetNumber;
			case ComparisonType.NOT_EQUAL:
				return valueNumber != targetNumber;
			case ComparisonType.GREATER_THAN:
				return valueNumber > targetNumber;
			case ComparisonType.GREATER_THAN_OR_EQUAL:
				return valueNumber >= targetNumber;
			case ComparisonType.LESS_THAN:
				return valueNumber < targetNumber;
			case ComparisonType.LESS_THAN_OR_EQUAL:
				return valueNumber <= targetNumber;
			}
		}

		if(_comparisonType == ComparisonType.EQUAL) {
			return value == target;
		}

		if(_comparisonType == ComparisonType.NOT_EQUAL) {
			return value != target;
		}

		return false;
	}
}
