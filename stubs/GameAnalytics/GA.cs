// Stand-in for the GameAnalytics Unity SDK (old GA.API v0.x): events are kept in order in GA.events and logged, never sent.
using System.Collections.Generic;
using UnityEngine;

public class GA : MonoBehaviour {
	/// <summary>One event handed to the SDK.</summary>
	public class Event {
		/// <summary>"Design", "Business" or "Quality".</summary>
		public string category;
		public string eventName;
		public float value;
		public string currency;
		public int amount;
	}

	public class GA_API {
		public GA_Design Design = new GA_Design();
		public GA_Business Business = new GA_Business();
		public GA_Quality Quality = new GA_Quality();
	}

	public class GA_Design {
		public void NewEvent(string eventName) {
			_Log(_Add("Design", eventName), "");
		}

		public void NewEvent(string eventName, float eventValue) {
			NewEvent(eventName, eventValue, Vector3.zero);
		}

		public void NewEvent(string eventName, float eventValue, Vector3 trackPosition) {
			Event e = _Add("Design", eventName);
			e.value = eventValue;
			_Log(e, " = " + eventValue);
		}
	}

	public class GA_Business {
		public void NewEvent(string eventName, string currency, int amount) {
			NewEvent(eventName, currency, amount, Vector3.zero);
		}

		public void NewEvent(string eventName, string currency, int amount, Vector3 trackPosition) {
			Event e = _Add("Business", eventName);
			e.currency = currency;
			e.amount = amount;
			_Log(e, " " + amount + " " + currency);
		}
	}

	public class GA_Quality {
		public void NewEvent(string eventName) {
			_Log(_Add("Quality", eventName), "");
		}

		public void NewEvent(string eventName, string message) {
			NewEvent(eventName, message, Vector3.zero);
		}

		public void NewEvent(string eventName, string message, Vector3 trackPosition) {
			_Log(_Add("Quality", eventName), " (" + message + ")");
		}
	}

	public static GA_API API = new GA_API();
	/// <summary>Every event handed to the SDK, in order.</summary>
	public static List<Event> events = new List<Event>();

	static GA() {
		Engine.Resetting += _Reset;
	}

	private static Event _Add(string category, string eventName) {
		Event e = new Event();
		e.category = category;
		e.eventName = eventName;
		events.Add(e);
		return e;
	}

	/// <summary>Logs an event with what was given with it, as the SDK's debug log does.</summary>
	private static void _Log(Event e, string given) {
		Debug.Log("GA " + e.category + ": " + e.eventName + given);
	}

	private static void _Reset() {
		events.Clear();
	}
}
