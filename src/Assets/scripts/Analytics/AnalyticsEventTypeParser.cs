using UnityEngine;
using System.Collections.Generic;

// Sets the kind of analytics event ("Design", "Business", "Quality") that the implementation logs it as.
public class AnalyticsEventTypeParser : AbstractAnalyticsEventParser {
	private string _type;

	public AnalyticsEventTypeParser(string type) {
		_type = type;
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		parameters["EventType"] = _type;

		return base.ParseParameters(evt, parameters);
	}
}
