/*
 * Runs at most one camera shake at a time, started and stopped by game events. Shake groups (named
 * sets of objects), starters and stoppers are registered first; Init then subscribes to them once.
 * A starter event builds the effect as a component on this object and aims it at every object in
 * the groups it names. Update then drives the effect each frame until it completes or is stopped,
 * after which it is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraShakeManager : Singleton<CameraShakeManager> {
	// Caller: InitCameraShakesCommand
	#region
	public void RegisterShakeGroupObject(string groupName, GameObject go) {
		if(!_shakeGroups.ContainsKey(groupName)) {
			_shakeGroups.Add(groupName, new List<GameObject>());
		}
		_shakeGroups[groupName].Add(go);
	}

	public void RegisterShakeStarter(string[] eventNames, EffectData shakerData) {
		for(int i = 0; i < eventNames.Length; ++i) {
			// Assigning by index means a later registration for the same event name replaces the
			// earlier one instead of throwing.
			_shakeStarters[eventNames[i]] = shakerData;
		}
	}

	public void RegisterShakeStopper(string eventName) {
		_shakeStoppers.Add(eventName);
	}

	public void Init() {
		if(_initialized) {
			return;
		}

		foreach(string eventName in _shakeStarters.Keys) {
			EventManager.Instance.AddEventListener(eventName, _HandleShakeStarter);
		}
		for(int i = 0; i < _shakeStoppers.Count; ++i) {
			EventManager.Instance.AddEventListener(_shakeStoppers[i], _HandleShakeStopper);
		}
		_initialized = true;
	}
	#endregion

	// Internal
	#region
	private Dictionary<string, List<GameObject>> _shakeGroups = new Dictionary<string, List<GameObject>>();
	private Dictionary<string, EffectData> _shakeStarters = new Dictionary<string, EffectData>();
	private List<string> _shakeStoppers = new List<string>();
	private bool _initialized;
	private GraphicalEffect _currentEffect;

	private void OnDestroy() {
		if(EventManager.exists) {
			foreach(string eventName in _shakeStarters.Keys) {
				EventManager.Instance.RemoveEventListener(eventName, _HandleShakeStarter);
			}
			for(int i = 0; i < _shakeStoppers.Count; ++i) {
				EventManager.Instance.RemoveEventListener(_shakeStoppers[i], _HandleShakeStopper);
			}
		}
	}

	private void Update() {
		if(_currentEffect != null) {
			_currentEffect.UpdateEffect();
		}
	}

	private void _HandleShakeStarter(BaseEvent evt) {
		EffectData shakerData = _shakeStarters[evt.type];

		// A running shake keeps going unless the new data may override it, in which case the old
		// shake is stopped first.
		if(_currentEffect != null) {
			if(!shakerData.overrideCurrentEffect) {
				return;
			}
			_StopCurrentEffect();
		}

		List<GameObject> targetObjects = new List<GameObject>();
		if(shakerData.targetNames != null) {
			for(int i = 0; i < shakerData.targetNames.Length; ++i) {
				// Unknown group names are skipped, so a shake can get an empty target list.
				if(_shakeGroups.ContainsKey(shakerData.targetNames[i])) {
					targetObjects.AddRange(_shakeGroups[shakerData.targetNames[i]]);
				}
			}
		}

		_currentEffect = (GraphicalEffect)shakerData.CreateEffect(gameObject);
		_currentEffect.SetTargetObjects(targetObjects);
		_currentEffect.EffectCompleted += _HandleEffectCompleted;
		_currentEffect.StartEffect(evt);
	}

	private void _HandleShakeStopper(BaseEvent evt) {
		if(_currentEffect != null) {
			_StopCurrentEffect();
		}
	}

	private void _StopCurrentEffect() {
		GraphicalEffect effect = _currentEffect;
		_currentEffect = null;
		effect.EffectCompleted -= _HandleEffectCompleted;
		effect.StopEffect();
		Destroy(effect);
	}

	private void _HandleEffectCompleted(Effect effect) {
		effect.EffectCompleted -= _HandleEffectCompleted;
		// Clears the current effect only when it is the one that completed.
		if(effect == _currentEffect) {
			_currentEffect = null;
		}
		Destroy(effect);
	}
	#endregion
}
