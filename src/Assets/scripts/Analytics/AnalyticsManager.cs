/*
 * Each event name maps to a list of analytics ids, each with its parser chain, and the first
 * registration of a name subscribes _HandleEvent once. Implementations added before Initialize are
 * initialized there; later ones are initialized as they are added.
 */
using UnityEngine;
using System.Collections.Generic;

// Listens to the registered game events (or vars), builds an analytics event from each through its parsers
// and hands it to every implementation.
public class AnalyticsManager : Singleton<AnalyticsManager> {
	List<IAnalyticsManager> _implementations = new List<IAnalyticsManager>();
	Dictionary<string, List<KeyValuePair<string, IAnalyticsEventParser[]>>> _events = new Dictionary<string, List<KeyValuePair<string, IAnalyticsEventParser[]>>>();
	bool _initialized = false;

	public void Initialize() {
		if(_initialized) {
			return;
		}

		foreach(IAnalyticsManager implementation in _implementations) {
			implementation.Initialize();
		}

		DontDestroyOnLoad(this);

		_initialized = true;
	}

	void OnDestroy() {
		if(EventManager.exists) {
			foreach(string eventName in _events.Keys) {
				EventManager.Instance.RemoveEventListener(eventName, _HandleEvent);
			}
		}
	}

	public void AddImplementation(IAnalyticsManager implementation) {
		_implementations.Add(implementation);

		// Parenting puts the implementation under the manager's object, so it stays loaded with it
		// after DontDestroyOnLoad.
		implementation.transform.parent = transform;

		if(_initialized) {
			implementation.Initialize();
		}
	}

	public void RegisterAnalyticsEvent(string eventName, string analyticsEventId, IAnalyticsEventParser[] parsers = null) {
		if(!_events.ContainsKey(eventName)) {
			_events[eventName] = new List<KeyValuePair<string, IAnalyticsEventParser[]>>();
			EventManager.Instance.AddEventListener(eventName, _HandleEvent);
		}

		// Null parsers become an empty array, so _LogEvent can loop without a check. Registering
		// the same id twice under one name logs it twice.
		_events[eventName].Add(new KeyValuePair<string, IAnalyticsEventParser[]>(analyticsEventId, parsers ?? new IAnalyticsEventParser[0]));
	}

	void _HandleEvent(BaseEvent evt) {
		foreach(KeyValuePair<string, IAnalyticsEventParser[]> analyticsEvent in _events[evt.type]) {
			_LogEvent(evt, analyticsEvent.Key, analyticsEvent.Value);
		}
	}

	void _LogEvent(BaseEvent evt, string id, IAnalyticsEventParser[] parsers) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();

		// Parsers run in array order, and each sees the id and parameters left by the ones before
		// it. The first parser that cancels stops the event before any implementation receives it.
		foreach(IAnalyticsEventParser parser in parsers) {
			id = parser.ParseId(evt, id);
			parameters = parser.ParseParameters(evt, parameters);

			if(parser.CancelEvent(evt, id, parameters)) {
				return;
			}
		}

		foreach(IAnalyticsManager implementation in _implementations) {
			implementation.LogEvent(id, parameters);
		}
	}
}
