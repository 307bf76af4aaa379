using UnityEngine;
using System.Collections.Generic;

// The event's data names a var (data + varSuffix): adds the data, the var's value, and data and value
// together (e.g. a power-up's id and level), each under its parameter name when one is given.
public class AnalyticsEventDataVarNameParser : AbstractAnalyticsEventParser {
	private string _dataParameterName;
	private string _valueParameterName;
	private string _varSuffix;
	private string _dataValueParameterName;

	public AnalyticsEventDataVarNameParser(string dataParameterName, string valueParameterName, string varSuffix, string dataValueParameterName) {
		_dataParameterName = dataParameterName;
		_valueParameterName = valueParameterName;
		_varSuffix = varSuffix;
		_dataValueParameterName = dataValueParameterName;
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		string data = evt.data != null ? evt.data.ToString() : string.Empty;
		string varName = data + _varSuffix;

		if(!string.IsNullOrEmpty(_dataParameterName)) {
			parameters[_dataParameterName] = data;
		}

		if(VarManager.Instance.HasVar(varName)) {
			string value = VarManager.Instance.GetVarString(varName);

			if(!string.IsNullOrEmpty(_valueParameterName)) {
				parameters[_valueParameterName] = value;
			}

			if(!string.IsNullOrEmpty(_dataValueParameterName)) {
				parameters[_dataValueParameterName] = data + value;
			}
		}

		return base.ParseParameters(evt, parameters);
	}
}
