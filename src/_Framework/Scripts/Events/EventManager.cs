/*
 * Holds a persistent table from event type name to a list of handler delegates. It dispatches each
 * BaseEvent to the handlers for its type in the order they were added, stopping early once a
 * handler consumes the event.
 */
using System.Collections;
using UnityEngine;

public class EventManager : Singleton<EventManager> {
	private Hashtable _listeners = new Hashtable();
	
	private void Start() {
		DontDestroyOnLoad(this.transform.gameObject);
	}

	public bool AddEventListener(string eventName, DelegateEventHandler handler) {
		if(eventName == null) {
			Debug.Log("Event Manager: AddEventListener failed due to no event name specified.");
			return false;
		}
		if(!this._listeners.ContainsKey(eventName)) {
			this._listeners.Add(eventName, new ArrayList());
		}

		ArrayList eventList = this._listeners[eventName] as ArrayList;
		// Delegate equality compares target and method, so the same method on the same object is
		// registered only once.
		if(eventList.Contains(handler)) {
			Debug.Log("EventManager: Listener is already in list for event: " + eventName);
			return false;
		}
		eventList.Add(handler);
		return true;
	}
	
	public bool RemoveEventListener(string eventName, DelegateEventHandler handler) {
		if(!this._listeners.ContainsKey(eventName)) {
			return false;
		}

		ArrayList eventList = this._listeners[eventName] as ArrayList;
		if(!eventList.Contains(handler)) {
			return false;
		}
		eventList.Remove(handler);
		return true;
	}
	
	public bool DispatchEvent(BaseEvent evt) {
		string eventType = evt.type;
		if(!this._listeners.ContainsKey(eventType)) {
			return false;
		}
		if(this._listeners.ContainsKey(eventType)) {
			// Iterating over a copy lets handlers add or remove listeners, including themselves,
			// during dispatch without breaking the loop.
			ArrayList listeners = (this._listeners[eventType] as ArrayList).Clone() as ArrayList;
			foreach(DelegateEventHandler handler in listeners) {
				handler(evt);
				if(evt.consumed) {
					return true;
				}
			}
		}
		// Returns true whenever the type has an entry, even if its list has since been emptied.
		return true;
	}
	
	public bool HasEventListener(string eventName, DelegateEventHandler handler) {
		if(eventName == null) {
			return false;
		}
		if(!this._listeners.ContainsKey(eventName)) {
			return false;
		}
		if(this._listeners.ContainsKey(eventName)) {
			ArrayList eventList = this._listeners[eventName] as ArrayList;
			if(eventList.Contains(handler)) {
				return true;
			}
		}
		return false;
	}

	public void OnApplicationQuit() {
		this._listeners.Clear();
		this.RemoveInstance();
	}

	public EventManager() {
	}
}
