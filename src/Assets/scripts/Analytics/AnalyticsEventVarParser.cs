// Classes for customization of analytic events

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies a var's current value into an event parameter and, optionally, onto the end of the event
/// id.
/// </summary>
public class AnalyticsEventVarParser : AbstractAnalyticsEventParser {
	private string _parameterName;
	private string _varName;
	private bool _addToEventId;
	
	public AnalyticsEventVarParser(string parameterName, string varName, bool addToEventId = false) {
		_parameterName = parameterName;
		_varName = varName;
		_addToEventId = addToEventId;
	}

	public override string ParseId(BaseEvent evt, string id) {
		if(_addToEventId) {
			// The value is appended with no separator: id "level_done" with a var value of 3
			// becomes "level_done3".
			id += VarManager.Instance.GetVarGeneric(_varName).ToString();
		}

		return base.ParseId(evt, id);
	}
	
	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		// An empty parameter name lets this parser change only the id.
		if(!string.IsNullOrEmpty(_parameterName)) {
			parameters[_parameterName] = VarManager.Instance.GetVarGeneric(_varName).ToString();
		}
		
		return parameters;
	}
}
