/*
 * Pulses an object to mark a purchase. ShowBoughtHighlight grows the object by 15% from its
 * remembered scale, and the completion callback tweens it back to that scale.
 */
using UnityEngine;
using System.Collections;

public class BoughtHighlight: MonoBehaviour {
  const float _BOUGHT_HIGHLIGHT_SCALE = 1.15f;
  const float _TWEEN_TIME = 0.2f;

  Vector3 _initialScale;

  void Start() {
    _initialScale = transform.localScale;
  }

  void OnDestroy() {
    iTween.Stop(gameObject);
  }

  public void ShowBoughtHighlight() {
    // ShopPopup activates the object and calls this at once, so Start may not have run yet; the
    // scale is captured here if it is still unset.
    if (_initialScale == Vector3.zero) {
      _initialScale = transform.localScale;
    }
    // Stopping the tween and restoring the base scale keeps repeated purchases from compounding,
    // which would otherwise give 1.15 × 1.15.
    iTween.Stop(gameObject);
    transform.localScale = _initialScale;
    // For example, an initial scale of (1,1,1) targets (1.15,1.15,1.15).
    Vector3 scale = _initialScale*_BOUGHT_HIGHLIGHT_SCALE;
    Hashtable hash = new Hashtable();
    hash.Add("time", _TWEEN_TIME);
    hash.Add("scale", scale);
    hash.Add("ignoretimescale", false);
    hash.Add("easetype", "easeInOutCirc");
    hash.Add("oncomplete", "_HandleBoughtHighlightVisible");
    hash.Add("oncompletetarget", gameObject);
    iTween.ScaleTo(gameObject, hash);
  }

  void _HandleBoughtHighlightVisible() {    
    Hashtable hash = new Hashtable();
    hash.Add("time", _TWEEN_TIME);
    hash.Add("scale", _initialScale);
    hash.Add("ignoretimescale", false);
    hash.Add("easetype", "easeInOutCirc");
    hash.Add("oncomplete", "_HandleBoughtHighlightVisible");
    hash.Add("oncompletetarget", gameObject);
    iTween.ScaleTo(gameObject, hash);
  }
}
