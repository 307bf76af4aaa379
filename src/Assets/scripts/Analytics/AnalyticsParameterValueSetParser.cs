/*
 * Decides from one parameter's value whether an event is cancelled. With exclude off, a listed
 * value returns false and anything else, including a missing parameter, returns true; exclude
 * inverts both.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsParameterValueSetParser : AbstractAnalyticsEventParser {
	private string _valueParameterKey;
	private string[] _possibleValues;
	private bool _exclude;
	private bool _keepParameter;
	
	public AnalyticsParameterValueSetParser(string valueParameterKey, string[] possibleValues, bool exclude = false, bool keepParameter = true) {
		_valueParameterKey = valueParameterKey;
		_possibleValues = possibleValues;
		_exclude = exclude;
		_keepParameter = keepParameter;
	}

	public override bool CancelEvent(BaseEvent evt, string id, Dictionary<string, string> parameters) {
		if(parameters.ContainsKey(_valueParameterKey)) {
			int l = _possibleValues.Length;
			string varValue = parameters[_valueParameterKey];
				
			if(!_keepParameter) {
				// Removal happens after the value is copied, so the match below still sees it.
				parameters.Remove(_valueParameterKey);
			}
			
			for(int i = 0; i < l; i++) {
				if(varValue == _possibleValues[i]) {
					return _exclude;
				}
			}
		}

		return !_exclude;
	}
}
