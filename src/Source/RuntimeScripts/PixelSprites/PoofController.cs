using UnityEngine;

/// <summary>
/// Plays a one-shot animation and destroys its own GameObject when the clip ends.
/// </summary>
public class PoofController : MonoBehaviour {

    public string animationName = "Poof";

	void Start () {
        //we setup the z here so brick placements that are initialized in other places of the code
        //will also use this one
	    Vector3 pos = transform.position;
        pos.z = 3.0f;
	    transform.position = pos;

        Animate();
	}

    void Animate()
    {
        tk2dSpriteAnimator anim = gameObject.GetComponent<tk2dSpriteAnimator>();
        anim.AnimationCompleted = _HandleAnimationCompleted; 
        anim.Play(animationName);
    }

    private void _HandleAnimationCompleted(tk2dSpriteAnimator caller, tk2dSpriteAnimationClip currentClip)
    {
        // The handler is detached before Destroy so the animator cannot call back into this object
        // again.
        caller.AnimationCompleted = null;
        Destroy(gameObject);
    }
}
