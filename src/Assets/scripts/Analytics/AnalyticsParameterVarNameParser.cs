/*
 * Resolves a var whose name is a parameter value plus a fixed suffix, and stores that var's string
 * under another parameter. For example, "weapon" = "sword" with suffix "_LEVEL" reads var
 * "sword_LEVEL".
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsParameterVarNameParser : AbstractAnalyticsEventParser {
	private string _parameterName;
	private string _varNameParameterKey;
	private string _varSuffix;
	private bool _keepOriginal;
	
	public AnalyticsParameterVarNameParser(string parameterName = "", string varNameParameterKey = "", string varSuffix = "", bool keepOriginal = false) {
		_parameterName = parameterName;
		_varNameParameterKey = varNameParameterKey;
		_varSuffix = varSuffix;
		_keepOriginal = keepOriginal;
	}
	
	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		if(parameters.ContainsKey(_varNameParameterKey)) {
			string varName = parameters[_varNameParameterKey] + _varSuffix;
			
			if(VarManager.Instance.HasVar(varName)) {
				parameters[_parameterName] = VarManager.Instance.GetVarString(varName);
			}

			// The source parameter is removed even when no var of that name exists.
			if(!_keepOriginal) {
				parameters.Remove(_varNameParameterKey);
			}
		}
		
		return base.ParseParameters(evt, parameters);
	}
}
