/*
 * Lazily collects the world-select scene objects tagged "WorldSelect", matching them by name, and
 * pushes the chosen world index to the floor, world list and score board. Every component accessor
 * calls Init first, so the first access or Start triggers the single scan. Once _initialized is
 * set the scan never repeats, so objects created later are not picked up.
 */
using UnityEngine;

public class WorldSelectManager : Singleton <WorldSelectManager>{
    Floor _floor;
    WorldItemListContainer _worldItemListContainer;
    WorldScoreBoardContainer _worldScoreBoardContainer;
    GameObject _startButton;
    GameObject _shopButton;
    GameObject _settingButtons;
    /// <summary>
    /// A float index; the setter forwards it unchanged to all three components.
    /// </summary>
    float _worldIndex = 0;
    bool _initialized = false;

    public Floor floor {
        get {
            this.Init();
            return this._floor;
        }
    }

    public WorldItemListContainer worldItemListContainer {
        get {
            this.Init();
            return this._worldItemListContainer;
        }
    }

    public WorldScoreBoardContainer worldScoreBoardContainer {
        get {
            this.Init();
            return this._worldScoreBoardContainer;
        }
    }

    public GameObject startButton {
        get {
            this.Init();
            return this._startButton;
        }
    }

    public GameObject shopButton {
        get {
            this.Init();
            return this._shopButton;
        }
    }

    public GameObject settingButtons {
        get {
            this.Init();
            return this._settingButtons;
        }
    }

    public float worldIndex {
        get {
            return this._worldIndex;
        }
        set {
            this._worldIndex = value;
            this._UpdateWorldIndex(this._worldIndex);
        }
    }

    private void Start() {
        this.Init();
    }

    public void Init() {
        if(this._initialized) { return; }
        // FindGameObjectsWithTag returns only active objects. Tagged objects with other names are
        // ignored, and with duplicate names the last one found wins.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("WorldSelect");
        foreach(GameObject go in objs) {
            switch(go.name) {
                case "Floor" : 
                    this._floor = go.GetComponent<Floor>();
                    break;
                case "WorldItemListContainer":
                    this._worldItemListContainer = go.GetComponent<WorldItemListContainer>();
                    break;
                case "ScoreBoardContainer":
                    this._worldScoreBoardContainer = go.GetComponent<WorldScoreBoardContainer>();
                    break;
                case "StartButton":
                    this._startButton = go;
                    break;
                case "ShopButton":
                    this._shopButton = go;
                    break;
                case "SettingButtons":
                    this._settingButtons = go;
                    break;
            }
        }
        this._initialized = true;
    }

    public void Reset() {
        // Lists are refreshed only if the container was found; a Reset before any Init does
        // nothing.
        if(this._worldItemListContainer != null) {
            this._worldItemListContainer.UpdateLists();
        }
    }

    private void _UpdateWorldIndex(float worldIndex) {
        // After Init, all three components must have been found, or the assignments below throw
        // NullReferenceException.
        if(!this._initialized) { this.Init(); }
        this._floor.houseIndex = worldIndex;
        this._worldItemListContainer.worldIndex = worldIndex;
        this._worldScoreBoardContainer.worldIndex = worldIndex;
    }
}
