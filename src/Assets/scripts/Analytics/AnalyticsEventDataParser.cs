using UnityEngine;
using System.Collections.Generic;

// Uses the event's data (with a suffix): as a parameter when a name is given, and added to the event id if asked.
public class AnalyticsEventDataParser : AbstractAnalyticsEventParser {
	private string _parameterName;
	private string _dataSuffix;
	private bool _addToEventId;

	public AnalyticsEventDataParser(string parameterName, string dataSuffix, bool addToEventId) {
		_parameterName = parameterName;
		_dataSuffix = dataSuffix;
		_addToEventId = addToEventId;
	}

	public override string ParseId(BaseEvent evt, string id) {
		if(_addToEventId) {
			id += _GetData(evt);
		}

		return base.ParseId(evt, id);
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		if(!string.IsNullOrEmpty(_parameterName)) {
			parameters[_parameterName] = _GetData(evt);
		}

		return base.ParseParameters(evt, parameters);
	}

	private string _GetData(BaseEvent evt) {
		return (evt.data != null ? evt.data.ToString() : string.Empty) + _dataSuffix;
	}
}
