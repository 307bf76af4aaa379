/*
 * Plays the Poof clip on this object's tk2d animator at start, then clears the completion callback
 * and destroys the object when the clip ends.
 */
using UnityEngine;

public class StarPoofController : MonoBehaviour {

	void Start () {
		Animate();
	}
	
	private void Animate() {
		tk2dSpriteAnimator animator = gameObject.GetComponent<tk2dSpriteAnimator>();
		animator.AnimationCompleted = _HandleAnimationCompleted;
		animator.Play("Poof");

	}
	
	private void _HandleAnimationCompleted(tk2dSpriteAnimator caller, tk2dSpriteAnimationClip currentClip) {
		caller.AnimationCompleted = null;
 		Destroy(gameObject);
	}
}
