/*
 * Rewrites a name/value pair of parameters into one entry keyed by the name's value. With name key
 * "stat" and value key "val", {stat: gold, val: 50} becomes {gold: 50}, and the two source entries
 * are dropped unless keepOriginals is set. Parameters lacking either key pass through unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsParameterKeyValueParser : AbstractAnalyticsEventParser {
	private string _nameParameterKey;
	private string _valueParameterKey;
	private bool _keepOriginals;
	
	public AnalyticsParameterKeyValueParser(string nameParameterKey = "", string valueParameterKey = "", bool keepOriginals = false) {
		_nameParameterKey = nameParameterKey;
		_valueParameterKey = valueParameterKey;
		_keepOriginals = keepOriginals;
	}
	
	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		if(parameters.ContainsKey(_nameParameterKey) && parameters.ContainsKey(_valueParameterKey)) {
			parameters[parameters[_nameParameterKey]] = parameters[_valueParameterKey];
			
			if(!_keepOriginals) {
				parameters.Remove(_nameParameterKey);
				parameters.Remove(_valueParameterKey);
			}
		}
		return base.ParseParameters(evt, parameters);
	}
}
