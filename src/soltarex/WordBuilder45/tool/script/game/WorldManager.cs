/*
 * Keeps the registered worlds in registration order, plus the menu groups, and tracks the
 * selection through the "SelectedWorld" var. Selecting a world writes both "SelectedWorld" and
 * "SelectedHouse". currentWorld and currentWorldIndex read the var again on each call. The order
 * of _worldNames sets next and previous navigation and the search for a newly unlocked world.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WorldManager : Singleton<WorldManager> {
    private List<string> _worldNames = new List<string>();
    private Dictionary<string, World> _worlds = new Dictionary<string, World>();
    private Dictionary<string, MenuGroup> _worldMenuGroups = new Dictionary<string, MenuGroup>();

    public int currentWorldIndex {
        get {
            string worldName = Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld");
            // IndexOf gives -1 for an unknown name. Then hasPreviousWorld is false, and
            // hasNextWorld is true whenever any world is registered.
            return this._worldNames.IndexOf(worldName);
        }
    }

    public int newlyUnlockedWorldIndex {
        get {
            return this._GetNewlyUnlockedWorldIndex();
        }
    }

    public bool hasPreviousWorld {
        get { return this.currentWorldIndex > 0; }
    }

    public bool hasNextWorld {
        get { return this.currentWorldIndex < this._worldNames.Count - 1; }
    }

    public List<string> worldNames {
        get { return this._worldNames; }
    }

    private void Start() {
		DontDestroyOnLoad (this.transform.gameObject);
    }

    public void Init() {

    }

    private void OnDestroy() {
        if(Singleton<EventManager>.exists) {
        }
    }

    public void RegisterWorld(World world) {
        this._worldNames.Add(world.id);
        // A repeated id makes Dictionary.Add throw ArgumentException after the id has already been
        // appended to _worldNames.
        this._worlds.Add(world.id, world);
    }

    public void RegisterMenuGroup(string id, MenuGroup menuGroup) {
        // Dictionary.Add throws if the id is already registered; GetMenuGroup returns null for an
        // unknown id.
        this._worldMenuGroups.Add(id, menuGroup);
    }

    public MenuGroup GetMenuGroup(string id) {
        if(!this._worldMenuGroups.ContainsKey(id)) { return null; }
        return this._worldMenuGroups[id];
    }

    public void SelectNextWorld() {
        string currentWorldName = Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld");
        // An unknown current name gives -1 + 1 = 0, so the first world is selected. In
        // SelectPrevWorld it gives -2, which is ignored.
        int currentIndex = this._worldNames.IndexOf(currentWorldName) + 1;
        this._SetWorldByIndex(currentIndex);
    }

    public void SelectPrevWorld() {
        string currentWorldName = Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld");
        int currentIndex = this._worldNames.IndexOf(currentWorldName) - 1;
        this._SetWorldByIndex(currentIndex);
    }

    public void SelectWorldByName(string worldName) {
        this._SetWorldByIndex(this._worldNames.IndexOf(worldName));
    }

    private void _SetWorldByIndex(int index) {
        // An index out of range leaves the selection unchanged.
        if(index < 0 || index >= this._worldNames.Count) { return; }
        string worldName = this._worldNames[index];
        Singleton<VarManager>.Instance.SetVar<string>("SelectedWorld", worldName);
        World world = this._worlds[worldName];
        Singleton<VarManager>.Instance.SetVar<string>("SelectedHouse", world.houseName);
    }

    public World currentWorld {
        get {
            string worldName = Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld");
            if(this._worlds.ContainsKey(worldName)) {
                return this._worlds[worldName];
            }
            return null;
        }
    }

    public World GetWorldByName(string worldName) {
        // Unlike currentWorld, an unknown name throws KeyNotFoundException here.
        return this._worlds[worldName];
    }

    private int _GetNewlyUnlockedWorldIndex() {
        // Returns the first world in registration order that is unlocked and whose unlock has not
        // been shown, or -1 if there is none.
        for(int i = 0; i < this._worldNames.Count; i++) {
            World world = this._worlds[this._worldNames[i]];
            if(world.unlocked && !world.unlockShown) {
                return i;
            }
        }
        return -1;
    }
}
