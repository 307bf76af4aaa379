/*
 * Reports how much an int or float var changed since the last report, keeping the last value seen
 * as a baseline. The constructor captures the starting value and marks the parser unusable for any
 * other var type. Each ParseParameters call writes the difference and moves the baseline forward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// This class handles comparing the most recent var value with the previously stored one.
// For example, to track changes in diamonds earned / spent
public class AnalyticsEventVarDeltaParser : AbstractAnalyticsEventParser {
	private string _parameterName;
	private string _varName;
	private Type _varType;
	private int _previousVarIntValue;
	private float _previousVarFloatValue;
	
	private bool _usable;
	
	public AnalyticsEventVarDeltaParser(string parameterName, string varName) {
		_parameterName = parameterName;
		_varName = varName;
		_varType = VarManager.Instance.GetType(_varName);
		
		if(_varType == typeof(int)) {
			_previousVarIntValue = VarManager.Instance.GetVar<int>(_varName);
		}
		
		else if(_varType == typeof(float)) {
			_previousVarFloatValue = VarManager.Instance.GetVar<float>(_varName);
		}
		
		else if(_varType != typeof(int) && _varType != typeof(float)) {
			Debug.LogError("AnalyticsEventVarDeltaParser requires var of type int or type float.");
			// An unusable parser leaves every event's parameters untouched.
			_usable = false;
			return;
		}
		
		_usable = true;
	}
	
	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		if(_usable) {
			string dif = string.Empty;
			
			if(_varType == typeof(int)) {
				int var = VarManager.Instance.GetVar<int>(_varName);
				// Example: baseline 100 and current 130 give "30". The baseline then becomes 130,
				// so an unchanged var reports "0" the next time.
				dif = (var - _previousVarIntValue).ToString();
				_previousVarIntValue = var;
			}
			
			else if(_varType == typeof(float)) {
				float var = VarManager.Instance.GetVar<float>(_varName);
				dif = (var - _previousVarFloatValue).ToString();
				_previousVarFloatValue = var;
			}
			
			if(dif != string.Empty) {
				parameters[_parameterName] = dif;
			}
		}
		
		return parameters;
	}
}
