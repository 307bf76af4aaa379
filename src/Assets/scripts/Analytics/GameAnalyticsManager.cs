/*
 * Forwards game analytics events to the GameAnalytics API after dropping events and parameters
 * named in the inspector lists. An "EventType" parameter picks the route: "Business" sends a
 * currency and amount, "Quality" sends an optional message, and anything else becomes design
 * events, one per parameter. Initialize only marks the object to survive scene loads, and the
 * logging calls do not check it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameAnalyticsManager : MonoBehaviour, IAnalyticsManager {
	public const string PARAMETERS_KEY_AMOUNT = "amount";
	public const string PARAMETERS_KEY_CURRENCY = "currency";
	public const string PARAMETERS_KEY_MESSAGE = "message";

	public string[] ignoreEvents;
	public string[] ignoreParameters;
	
	private bool _initialized;

	public void Initialize() {
		// Repeated calls return here, so DontDestroyOnLoad runs once.
		if(_initialized) {
			return;
		}
			
		DontDestroyOnLoad(this);

		_initialized = true;
	}

	private void OnDestroy() {
		if(!_initialized) {
			return;
		}
	}

	public void LogEvent(string analyticsEventId) {
		if(ignoreEvents != null) {
			int l = ignoreEvents.Length;
			for(int i = 0; i < l; i++) {
				// This overload matches ignored ids exactly, while the overload with parameters
				// uses StringUtil.WildcardMatch.
				if(analyticsEventId == ignoreEvents[i]) {
					return;
				}
			}
		}
			
		LogDesignEvent(analyticsEventId);
	}
		
	public void LogEvent(string analyticsEventId, Dictionary<string, string> parameters) {
		if(ignoreEvents != null) {
			var l = ignoreEvents.Length;
			for(int i = 0; i < l; i++) {
				if(StringUtil.WildcardMatch(analyticsEventId, ignoreEvents[i], false)) {
					return;
				}
			}
		}

		Dictionary<string, string> params_to_send = parameters;
		if(ignoreParameters != null) {
			// Filtering builds a new dictionary, so the caller's parameters are not modified.
			params_to_send = new Dictionary<string, string>();
			
			var l = ignoreParameters.Length;
			foreach(var key in parameters.Keys) {
				bool shouldIgnore = false;
				for(int i = 0; i < l; i++) {
					if(key == ignoreParameters[i]) {
						shouldIgnore = true;
						break;
					}
				}
				if(!shouldIgnore) {
					params_to_send.Add(key, parameters[key]);
				}
			}
		}

		string designType = "Design";
		if( params_to_send.ContainsKey( "EventType" ) ) {
			designType = params_to_send["EventType"];
		}

		if(designType == "Business") {	
			if(params_to_send.ContainsKey( PARAMETERS_KEY_CURRENCY ) && params_to_send.ContainsKey( PARAMETERS_KEY_AMOUNT ))  {
				// Convert.ToInt32 throws for an amount that is not an integer string, and without
				// both currency and amount nothing is sent.
				LogBusinessEvent( analyticsEventId, params_to_send[ PARAMETERS_KEY_CURRENCY ], System.Convert.ToInt32( params_to_send[ PARAMETERS_KEY_AMOUNT ] ) );
			}
		}

		else if(designType == "Quality") {
			if( params_to_send.ContainsKey( PARAMETERS_KEY_MESSAGE ) ) {
				LogQualityEvent( analyticsEventId, params_to_send[ PARAMETERS_KEY_MESSAGE ] );
			}else {
				LogQualityEvent( analyticsEventId );
			}
		}

		else {
			if(params_to_send.Count > 0) {
				foreach(var key in params_to_send.Keys) {
					var val = params_to_send[ key ];
					// Booleans become 1 and 0 so they can be sent as numbers.
					if( val.ToLower() == "true" ) { val = "1"; }
					if( val.ToLower() == "false" ) { val = "0"; }
					try {
						// A numeric value goes out as a value event named id:key, so score "12"
						// gives "lvl:score" with 12. Text that fails to convert reaches the catch,
						// so result "win" gives "lvl:result:win".
						var num = Convert.ToSingle( val );
						LogDesignEvent( analyticsEventId + ":" + key, num );
					}
					catch {
						LogDesignEvent( analyticsEventId + ":" + key + ":" + val );
					}
				}
			} else if(parameters.Count == 0) {
				// This checks the unfiltered dictionary. An event whose parameters were all
				// filtered out sends nothing, while one with no parameters at all is sent by name.
				LogDesignEvent(analyticsEventId);
			}
		}

	}
	
	public void LogDesignEvent(string eventName) {
		GA.API.Design.NewEvent(eventName);
	}

	public void LogDesignEvent(string eventName, float eventValue) {
		GA.API.Design.NewEvent(eventName, eventValue);
	}
	
	public void LogDesignEvent(string eventName, float eventValue, Vector3 trackPosition) {
		GA.API.Design.NewEvent(eventName, eventValue, trackPosition);
	}
	
	public void LogBusinessEvent(string eventName, string currency, int amount) {
		GA.API.Business.NewEvent(eventName, currency, amount);
	}
	
	public void LogBusinessEvent(string eventName, string currency, int amount, Vector3 trackPosition) {
		GA.API.Business.NewEvent(eventName, currency, amount, trackPosition);
	}
	
	public void LogQualityEvent(string eventName) {
		GA.API.Quality.NewEvent(eventName);
	}

	public void LogQualityEvent(string eventName, string message) {
		GA.API.Quality.NewEvent(eventName, message);
	}
	
	public void LogQualityEvent(string eventName, string message, Vector3 trackPosition) {
		GA.API.Quality.NewEvent(eventName, message, trackPosition);
	}
	
	//
	// Interface methods
	//
	GameObject IAnalyticsManager.gameObject {
	get {
			return gameObject;
		}
	}
	
	/// <summary>
	/// The explicit interface members expose the MonoBehaviour's own gameObject and transform
	/// through IAnalyticsManager.
	/// </summary>
	Transform IAnalyticsManager.transform {
		get {
			return transform;
		}
	}
}
