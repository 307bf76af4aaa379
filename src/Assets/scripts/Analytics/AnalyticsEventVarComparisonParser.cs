/*
 * Turns a comparison between a VarManager var and a fixed target into a "True" or "False"
 * analytics parameter. The constructor reads the var's type once. Each ParseParameters call then
 * reads the current value, classes it against the target as LESS_THAN, GREATER_THAN, EQUAL or
 * NOT_EQUAL, and checks that result against the requested comparison type. Ints and floats are
 * ordered, while bools and strings can only be equal or not equal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsEventVarComparisonParser : AbstractAnalyticsEventParser {
	private string _parameterName;
	private string _varName;
	private Type _varType;
	private object _targetValue;

	private ComparisonType _comparisonType;
	
	public AnalyticsEventVarComparisonParser(string parameterName, string varName, object targetValue, ComparisonType comparisonType = ComparisonType.EQUAL) {
		_parameterName = parameterName;
		_varName = varName;
		// The type is looked up once here, so it decides which branch ParseParameters takes on
		// every later call.
		_varType = VarManager.Instance.GetType(_varName);
		_targetValue = targetValue;
		_comparisonType = comparisonType;
	}
	
	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		// A var of any type other than int, float, bool or string skips every branch below and is
		// classed as EQUAL.
		ComparisonType? varComparison = ComparisonType.EQUAL;
		
		if(_varType == typeof(int)) {
			int varIntValue = VarManager.Instance.GetVar<int>(_varName);
			// The target is converted on each call, so it can be stored as any value
			// Convert.ToInt32 accepts, such as the string "5".
			int varCompareValue = Convert.ToInt32(_targetValue);
			
			if(varIntValue < varCompareValue) {
				varComparison = ComparisonType.LESS_THAN;
			}
			
			else if(varIntValue > varCompareValue) {
				varComparison = ComparisonType.GREATER_THAN;
			}
			
			else {
				varComparison = ComparisonType.EQUAL;
			}
		}
		
		else if(_varType == typeof(float)) {
			float varFloatValue = VarManager.Instance.GetVar<float>(_varName);
			float varCompareValue = Convert.ToSingle(_targetValue);
			
			// Float values count as EQUAL only when they compare exactly equal.
			if(varFloatValue < varCompareValue) {
				varComparison = ComparisonType.LESS_THAN;
			}
			
			else if(varFloatValue > varCompareValue) {
				varComparison = ComparisonType.GREATER_THAN;
			}
			
			else {
				varComparison = ComparisonType.EQUAL;
			} 
		}
		
		else if(_varType == typeof(bool)) {
			bool varBoolValue = VarManager.Instance.GetVar<bool>(_varName);
			bool varCompareValue = Convert.ToBoolean(_targetValue);
			
			if(varBoolValue == varCompareValue) {
				varComparison = ComparisonType.EQUAL;
			}
			
			else {
				varComparison = ComparisonType.NOT_EQUAL;
			}
		}
		
		else if(_varType == typeof(string)) {
			string varStringValue = VarManager.Instance.GetVar<string>(_varName);
			string varCompareValue = Convert.ToString(_targetValue);
			
			if(varStringValue == varCompareValue) {
				varComparison = ComparisonType.EQUAL;
			}
			
			else {
				varComparison = ComparisonType.NOT_EQUAL;
			}
		}
		
		if(varComparison != null) {
			bool resultBool = false;

			// Example: var 3, target 5 and LESS_THAN_OR_EQUAL give LESS_THAN here. That misses
			// this direct match but meets the LESS_THAN_OR_EQUAL branch below, so the parameter is
			// "True".
			if(_comparisonType == varComparison.Value && varComparison != null) {
				resultBool = true;
			}

			else if(_comparisonType == ComparisonType.GREATER_THAN_OR_EQUAL && varComparison.Value == ComparisonType.EQUAL) {
				resultBool = true;
			}

			else if(_comparisonType == ComparisonType.GREATER_THAN_OR_EQUAL && varComparison.Value == ComparisonType.GREATER_THAN) {
				resultBool = true;
			}

			else if(_comparisonType == ComparisonType.LESS_THAN_OR_EQUAL && varComparison.Value == ComparisonType.EQUAL) {
				resultBool = true;
			}

			else if(_comparisonType == ComparisonType.LESS_THAN_OR_EQUAL && varComparison.Value == ComparisonType.LESS_THAN) {
				resultBool = true;
			}

			else if(_comparisonType == ComparisonType.NOT_EQUAL && varComparison.Value != ComparisonType.EQUAL) {
				// NOT_EQUAL also holds for ordered results, so an int var of 7 against 5
				// (GREATER_THAN) counts as not equal.
				resultBool = true;
			}
			
			// bool.ToString gives "True" or "False", and any existing value under this name is
			// overwritten.
			parameters[_parameterName] = resultBool.ToString();
		}
		
		return parameters;
	}
}
