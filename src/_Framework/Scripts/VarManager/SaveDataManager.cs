using System;
using System.Collections.Generic;
using UnityEngine;

/*
 * Saves VarManager vars.
 *
 * USAGE:
 * - RegisterVar(varName): the var is saved (int, float, bool or string)
 * - RegisterSaveEvent(eventName): every registered var is saved when that event (or var change) is dispatched,
 *   unless suspendEventHandling is set
 * - Load(): the saved values are set back into the VarManager; without a (readable) save the vars keep their defaults
 */
public class SaveDataManager : Singleton<SaveDataManager> {
	public SaveFile saveData;
	public bool suspendEventHandling;

	public event Action LoadCompleted;

	private List<string> _varNames = new List<string>();
	private List<string> _saveEvents = new List<string>();
	private bool _hasLoaded;

	public bool hasLoaded {
		get {
			return this._hasLoaded;
		}
	}

	private void Start() {
		DontDestroyOnLoad(this.transform.gameObject);
	}

	private void OnDestroy() {
		if(Singleton<EventManager>.exists) {
			foreach(string eventName in this._saveEvents) {
				Singleton<EventManager>.Instance.RemoveEventListener(eventName, this._HandleSaveEvent);
			}
		}
	}

	public void Init() {
		if(this.saveData == null) {
			this.saveData = new SaveFile();
		}
	}

	public void RegisterVar(string varName) {
		if(this._varNames.Contains(varName)) {
			return;
		}
		this._varNames.Add(varName);

		// registered after the load: it still gets its saved value
		if(this._hasLoaded) {
			this._LoadVar(varName);
		}
	}

	public void RegisterSaveEvent(string eventName) {
		if(this._saveEvents.Contains(eventName)) {
			return;
		}
		this._saveEvents.Add(eventName);
		Singleton<EventManager>.Instance.AddEventListener(eventName, this._HandleSaveEvent);
	}

	public void Save() {
		this.Init();
		foreach(string varName in this._varNames) {
			if(Singleton<VarManager>.Instance.HasVar(varName)) {
				object val = Singleton<VarManager>.Instance.GetVarGeneric(varName);
				if(val != null) {
					this.saveData.SetVar(varName, val);
				}
			}
		}
		this.saveData.Write();
	}

	// Returns whether a save was read
	public bool Load() {
		this.Init();
		bool loaded = this.saveData.Read();
		if(loaded) {
			foreach(string varName in this._varNames) {
				this._LoadVar(varName);
			}
		}

		this._hasLoaded = true;
		if(this.LoadCompleted != null) {
			this.LoadCompleted();
		}
		return loaded;
	}

	// Removes the save; the vars keep their current values
	public void Clear() {
		this.Init();
		this.saveData.Clear();
	}

	private void _LoadVar(string varName) {
		if(!this.saveData.HasVar(varName) || !Singleton<VarManager>.Instance.HasVar(varName)) {
			return;
		}

		object val = this.saveData.GetVar(varName);

		// setting a var dispatches its change event: no saving half-loaded data
		bool suspended = this.suspendEventHandling;
		this.suspendEventHandling = true;
		Singleton<VarManager>.Instance.SetVarGeneric(varName, val);
		this.suspendEventHandling = suspended;
	}

	private void _HandleSaveEvent(BaseEvent evt) {
		if(!this.suspendEventHandling) {
			this.Save();
		}
	}
}
