using UnityEngine;

// The row of level marks of an upgradable shop item: lights one UpgradeLevel per level bought of varName.
public class UpgradeLevels: MonoBehaviour {
  private string _varName;

  void OnDestroy() {
    _RemoveListener();
  }

  public string varName {
    get { return _varName; }
    set {
      _RemoveListener();
      _varName = value;
      Singleton<EventManager>.Instance.AddEventListener(_varName, _HandleVarChange);
      _HandleVarChange(null);
    }
  }

  // the mark of the level reached last, null before the first level
  public GameObject currentLevelObject {
    get {
      UpgradeLevel[] levels = GetComponentsInChildren<UpgradeLevel>();
      int index = _GetLevel() - 1;
      if (index < 0 || index >= levels.Length) {
        return null;
      }
      return levels[index].gameObject;
    }
  }

  int _GetLevel() {
    return Singleton<VarManager>.Instance.GetVar<int>(_varName);
  }

  void _RemoveListener() {
    if (_varName != null && Singleton<EventManager>.exists) {
      Singleton<EventManager>.Instance.RemoveEventListener(_varName, _HandleVarChange);
    }
  }

  void _HandleVarChange(BaseEvent evt) {
    UpgradeLevel[] levels = GetComponentsInChildren<UpgradeLevel>();
    int level = _GetLevel();
    for (int i = 0; i < levels.Length; i++) {
      levels[i].on = i < level;
    }
  }
}
