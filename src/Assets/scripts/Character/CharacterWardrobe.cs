/*
 * Dresses the character's Outfit, Hat and Mask children in the animation libraries for the items
 * selected in WardrobeManager, at start and on each matching selection event. Every handler passes
 * its child and the item's varName to changeSpriteAnimation, which shows or hides the child
 * depending on whether a "<varName>_ANIMATION" resource exists and installs a fresh copy of that
 * library. The dictionary, keyed by child object name, decides whether the replaced library is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterWardrobe : MonoBehaviour {
  private GameObject _outfitObject;
  private GameObject _maskObject;
  private GameObject _hatObject;
  private Dictionary<string,bool> _destroyPreviousAnimation;

  private void Start() {
    _outfitObject = ZentaVel.FindChildByName(gameObject, "Outfit");
    _maskObject = ZentaVel.FindChildByName(gameObject, "Mask");
    _hatObject = ZentaVel.FindChildByName(gameObject, "Hat");
  
    Singleton<EventManager>.Instance.AddEventListener("SelectedOutfit", _HandleOutfitChange);
    Singleton<EventManager>.Instance.AddEventListener("SelectedHat", _HandleHatChange);
    Singleton<EventManager>.Instance.AddEventListener("SelectedMask", _HandleMaskChange);
    // Must exist before the three initial handler calls below, since changeSpriteAnimation reads
    // and writes it.
    _destroyPreviousAnimation = new Dictionary<string, bool>();
    _HandleOutfitChange(null);
    _HandleHatChange(null);
    _HandleMaskChange(null);
  }

  private void OnDestroy() {
    if (Singleton<EventManager>.exists) {
      Singleton<EventManager>.Instance.RemoveEventListener("SelectedOutfit", _HandleOutfitChange);
      Singleton<EventManager>.Instance.RemoveEventListener("SelectedHat", _HandleHatChange);
      Singleton<EventManager>.Instance.RemoveEventListener("SelectedMask", _HandleMaskChange);
    }
  }

  // - private methods -----------------------------
  private void _HandleOutfitChange(BaseEvent e) {
    Outfit selectedOutfit = Singleton<WardrobeManager>.Instance.selectedOutfit;
    if (selectedOutfit != null) {
      changeSpriteAnimation(_outfitObject, selectedOutfit.varName);
    }
  }

  private void _HandleHatChange(BaseEvent e) {
    Hat selectedHat = Singleton<WardrobeManager>.Instance.selectedHat;
    if (selectedHat != null) {
      changeSpriteAnimation(_hatObject, selectedHat.varName);
    }
  }

  private void _HandleMaskChange(BaseEvent e) {
    Mask selectedMask = Singleton<WardrobeManager>.Instance.selectedMask;
    if (selectedMask != null) {
      Vector3 maskPosition = _maskObject.transform.localPosition;
      // inFrontOfHat chooses the more negative local z, -0.5 instead of -0.15, moving the mask
      // nearer the camera along z.
      maskPosition.z = selectedMask.inFrontOfHat ? -0.5f : -0.15f;
      _maskObject.transform.localPosition = maskPosition;
      changeSpriteAnimation(_maskObject, selectedMask.varName);
    }
  }

  private void changeSpriteAnimation(GameObject go, string varname) {
    tk2dSpriteAnimator spriteAnimator = go.GetComponent<tk2dSpriteAnimator>();

    bool resourceExists = Singleton<ResourceManager>.Instance.ResourceExists(varname + "_ANIMATION");
    // A child whose item has no animation resource is hidden, and its existing library is left
    // assigned.
    go.SetActive(resourceExists);

    if (resourceExists) {
      GameObject newAnimationObject = Singleton<ResourceManager>.Instance.GetByName(varname + "_ANIMATION");

      GameObject previousAnimationObject = spriteAnimator.Library.gameObject;

      spriteAnimator.Library = MonoBehaviour.Instantiate(newAnimationObject.GetComponent<tk2dSpriteAnimation>()) as tk2dSpriteAnimation;

      if (spriteAnimator.GetClipByName("idle") != null) {
        spriteAnimator.PlayFromFrame("idle", 0);
      }

      // The first swap for a child name only records true, so the library set up in the scene is
      // kept; every later swap destroys the copy installed by the previous one. Children sharing a
      // name would share this entry.
      if (_destroyPreviousAnimation.ContainsKey(go.name) && _destroyPreviousAnimation[go.name]) {
        Destroy(previousAnimationObject);
      } else {
        _destroyPreviousAnimation.Add(go.name, true);
      }
    }
  }
}
