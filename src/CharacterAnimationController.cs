/*
 * Plays the character's layered sprites together. Awake collects the animators of the Outfit,
 * Mask, Hat and Staff children, and Play starts a named clip on each layer that has it. The outfit
 * animator's completion is forwarded as AnimationCompleted. CharacterAnimator adds this component
 * and subscribes to that action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterAnimationController : MonoBehaviour {
	// Caller: CharacterAnimator
	#region
	public System.Action AnimationCompleted;
	#endregion

	// Direct
	#region
	private GameObject _outfitObject;
	private GameObject _maskObject;
	private GameObject _hatObject;
	private GameObject _staffObject;
	private List<tk2dSpriteAnimator> _mainAnimators;
	private GameObject _swooshEffectObject;
	private bool _castingSpell;

	/// <summary>
	/// Exposed so CharacterAnimator can hook the outfit animator's frame events.
	/// </summary>
	public GameObject outfitObject {
		get { return _outfitObject; }
	}
	#endregion

	// Caller: CharacterAnimator
	#region
	private void Awake() {
		_outfitObject = ZentaVel.FindChildByName(gameObject, "Outfit");
		_maskObject = ZentaVel.FindChildByName(gameObject, "Mask");
		_hatObject = ZentaVel.FindChildByName(gameObject, "Hat");
		_staffObject = ZentaVel.FindChildByName(gameObject, "Staff");

		_mainAnimators = new List<tk2dSpriteAnimator>();
		_mainAnimators.Add(_outfitObject.GetComponent<tk2dSpriteAnimator>());
		_mainAnimators.Add(_maskObject.GetComponent<tk2dSpriteAnimator>());
		_mainAnimators.Add(_hatObject.GetComponent<tk2dSpriteAnimator>());
		_mainAnimators.Add(_staffObject.GetComponent<tk2dSpriteAnimator>());

		// listen for the animation finished event on the _outfitObject (assume all other animators use the same duration)
		_mainAnimators[0].AnimationCompleted = _HandleAnimationCompleted;
	}

	public void Play(string animationName) {
		foreach(tk2dSpriteAnimator animator in _mainAnimators) {
			// do this only if the clip is present in this animator's animation list
			if(animator.GetClipByName(animationName) != null) {
				animator.Play(animationName);
			}
		}
	}
	#endregion
	
	// Internal
	#region
	
	private void _HandleAnimationCompleted(tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip spriteAnimationClip) {
		_OnAnimationCompleted();
	}
	
	private void _OnAnimationCompleted() {
		// The action is null when nobody is subscribed, so the check avoids invoking an empty
		// action.
		if(AnimationCompleted != null) {
			AnimationCompleted();
		}
	}
	#endregion
}
