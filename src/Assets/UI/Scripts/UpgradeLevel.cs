/*
 * Shows one level indicator by activating either the "LevelOn" or the "LevelOff" child, starting
 * in the off state.
 */
using UnityEngine;

public class UpgradeLevel: MonoBehaviour {
  private GameObject _on;
  private GameObject _off;

  void Awake() {
    _on = ZentaVel.FindChildByName(gameObject, "LevelOn");
    _off = ZentaVel.FindChildByName(gameObject, "LevelOff");
    on = false;
  }

  public bool on {
    set {
      _on.SetActive(value);
      _off.SetActive(!value);
    }
  }
}
