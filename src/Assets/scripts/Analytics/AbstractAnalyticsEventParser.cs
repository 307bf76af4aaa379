using System.Collections.Generic;

// A parser that changes nothing: subclasses override the steps they take part in.
public abstract class AbstractAnalyticsEventParser : IAnalyticsEventParser {
	public virtual string ParseId(BaseEvent evt, string id) {
		return id;
	}

	public virtual Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		return parameters;
	}

	public virtual bool CancelEvent(BaseEvent evt, string id, Dictionary<string, string> parameters) {
		return false;
	}
}
