using UnityEngine;
using System.Collections.Generic;

// An analytics service that AnalyticsManager hands the built events to.
public interface IAnalyticsManager {
	GameObject gameObject { get; }
	Transform transform { get; }

	void Initialize();
	void LogEvent(string analyticsEventId, Dictionary<string, string> parameters);
}
