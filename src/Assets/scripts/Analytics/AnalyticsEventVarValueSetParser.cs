using System.Collections.Generic;
using UnityEngine;

// This class cancels an analytic event based on a name of the var and a list of possible values
// "Exclude" bool determines whether you want to ONLY record a certain set of values or exclude values - useful for eg. not acting on a false boolean
public class AnalyticsEventVarValueSetParser : AbstractAnalyticsEventParser {	
	private string _varName;
	private string[] _possibleValues;
	private bool _exclude;
	
	public AnalyticsEventVarValueSetParser(string varName, string[] possibleValues, bool exclude = false) {
		_varName = varName;
		_possibleValues = possibleValues;
		_exclude = exclude;
	}

	/// <summary>
	/// A true result cancels the event. With exclude off, any value not in the list cancels; with
	/// exclude on, only listed values cancel.
	/// </summary>
	public override bool CancelEvent(BaseEvent evt, string id, Dictionary<string, string> parameters) {
		int l = _possibleValues.Length;
		// Matching is done on the ToString form, so bool vars must be listed as "True" or "False".
		string varValue = VarManager.Instance.GetVarGeneric(_varName).ToString();
		
		for(int i = 0; i < l; i++) {
			if(varValue == _possibleValues[i]) {
				return _exclude;
			}
		}

		// An empty list cancels every event unless exclude is on.
		return !_exclude;
	}
}
