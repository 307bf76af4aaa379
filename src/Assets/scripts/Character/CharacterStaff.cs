/*
 * Swaps the staff sprite's animation library to match the staff selected in StaffManager, once at
 * start and again on every "SelectedStaff" event. The handler looks up the resource named after
 * the staff's varName plus "_ANIMATION", assigns a new copy of its tk2dSpriteAnimation and
 * restarts the idle clip when one exists.
 */
using UnityEngine;

public class CharacterStaff : MonoBehaviour {
  private GameObject _staffObject;
  private bool _destroyPreviousAnimation;

  private void Start() {
    _staffObject = ZentaVel.FindChildByName(gameObject, "Staff");
    Singleton<EventManager>.Instance.AddEventListener("SelectedStaff", _HandleStaffChange);
    // This first call runs while _destroyPreviousAnimation is still false, so the library the
    // sprite started with survives; only later swaps destroy the copy made by the swap before.
    _HandleStaffChange(null);
    _destroyPreviousAnimation = true;
  }

  private void OnDestroy() {
    if (Singleton<EventManager>.exists) {
      Singleton<EventManager>.Instance.RemoveEventListener("SelectedStaff", _HandleStaffChange);
    }
  }

  // - private methods ------------------------------------
  private void _HandleStaffChange(BaseEvent e) {
    Staff newStaff = Singleton<StaffManager>.Instance.selectedStaff;
    // With no selected staff the current library stays in place.
    if (newStaff == null) return;

    tk2dSpriteAnimator spriteAnimator = _staffObject.GetComponent<tk2dSpriteAnimator>();

    
    GameObject newAnimationObject = Singleton<ResourceManager>.Instance.GetByName(newStaff.varName + "_ANIMATION");
    
    GameObject previousAnimationObject = spriteAnimator.Library.gameObject;

    // A copy is assigned, so destroying it on the next swap leaves the loaded resource intact.
    spriteAnimator.Library = MonoBehaviour.Instantiate(newAnimationObject.GetComponent<tk2dSpriteAnimation>()) as tk2dSpriteAnimation;

    if (spriteAnimator.GetClipByName("idle") != null) {
      spriteAnimator.PlayFromFrame("idle", 0);
    }

    if (_destroyPreviousAnimation) {
      Destroy(previousAnimationObject);
    }
  }
}
