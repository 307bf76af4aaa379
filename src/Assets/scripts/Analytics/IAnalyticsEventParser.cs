using System.Collections.Generic;

// One step of building an analytics event from a game event: its id, its parameters, or cancelling it.
public interface IAnalyticsEventParser {
	string ParseId(BaseEvent evt, string id);
	Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters);
	bool CancelEvent(BaseEvent evt, string id, Dictionary<string, string> parameters);
}
