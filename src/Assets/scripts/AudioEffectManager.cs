/*
 * Plays effects in reply to game events. Effects are first registered per event name; Init then
 * subscribes once to every name registered so far. A registration made after Init for a new event
 * name is therefore never heard, while one for a known name is. On each event, every matching
 * registration creates a fresh Effect component on this object and starts it, either now or after
 * the event's delay. The component is stopped and destroyed when it reports completion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioEffectManager : Singleton<AudioEffectManager> {
	private class RegisteredEffect {
		public EffectData effectData;
		public string eventDataFilter;
		public List<string> mutedStates;
	}

	/// <summary>
	/// Event name to its registrations, kept in registration order, which is also the order in
	/// which they start.
	/// </summary>
	private Dictionary<string, List<RegisteredEffect>> _effects = new Dictionary<string, List<RegisteredEffect>>();
	private bool _initialized;

	/// <summary>
	/// Plays the effect whenever the event fires; only when the event's data equals eventDataFilter if one is given,
	/// and not while the game is in one of the given states.
	/// </summary>
	public void RegisterEffect(string eventName, EffectData effectData, string eventDataFilter = null, List<string> states = null) {
		if(!_effects.ContainsKey(eventName)) {
			_effects.Add(eventName, new List<RegisteredEffect>());
		}

		RegisteredEffect registeredEffect = new RegisteredEffect();
		registeredEffect.effectData = effectData;
		registeredEffect.eventDataFilter = eventDataFilter;
		registeredEffect.mutedStates = states;
		_effects[eventName].Add(registeredEffect);
	}

	public void Init() {
		if(_initialized) {
			return;
		}

		foreach(string eventName in _effects.Keys) {
			EventManager.Instance.AddEventListener(eventName, _HandleEffectEvent);
		}
		_initialized = true;
	}

	private void OnDestroy() {
		if(EventManager.exists) {
			foreach(string eventName in _effects.Keys) {
				EventManager.Instance.RemoveEventListener(eventName, _HandleEffectEvent);
			}
		}
	}

	private void _HandleEffectEvent(BaseEvent evt) {
		EffectEvent effectEvent = evt as EffectEvent;
		float delay = effectEvent != null ? effectEvent.delay : 0;

		// Iterates over a copy, so the list may change while effects start without breaking the
		// loop.
		foreach(RegisteredEffect registeredEffect in _effects[evt.type].ToArray()) {
			// The filter is compared with Equals against the event's data, so only data equal to
			// the filter string matches, and null data never matches a set filter.
			if(registeredEffect.eventDataFilter != null && !registeredEffect.eventDataFilter.Equals(evt.data)) {
				continue;
			}
			if(registeredEffect.mutedStates != null && registeredEffect.mutedStates.Contains(StateManager.Instance.state)) {
				continue;
			}

			// An EffectEvent with delay 0.5 starts each effect 0.5 s later in a coroutine; other
			// events have no delay.
			if(delay > 0) {
				StartCoroutine(_StartEffectDelayed(registeredEffect.effectData, evt, delay));
			}
			else {
				_StartEffect(registeredEffect.effectData, evt);
			}
		}
	}

	private IEnumerator _StartEffectDelayed(EffectData effectData, BaseEvent evt, float delay) {
		yield return new WaitForSeconds(delay);
		_StartEffect(effectData, evt);
	}

	private void _StartEffect(EffectData effectData, BaseEvent evt) {
		Effect effect = effectData.CreateEffect(gameObject);
		effect.EffectCompleted += _HandleEffectCompleted;
		effect.StartEffect(evt);
	}

	/// <summary>
	/// StopEffect runs before Destroy so the effect can end what it started.
	/// </summary>
	private void _HandleEffectCompleted(Effect effect) {
		effect.EffectCompleted -= _HandleEffectCompleted;
		effect.StopEffect();
		Destroy(effect);
	}
}
