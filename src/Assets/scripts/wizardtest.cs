/*
 * Test behaviour: pressing Space switches this object's tk2dSpriteAnimator between the
 * "WizardIdle" and "WizardAction01" clips.
 */
using UnityEngine;

public class WizardTest : MonoBehaviour {
	
	tk2dSpriteAnimator spriteAnimator;
	tk2dSpriteAnimationClip animIdle;
	tk2dSpriteAnimationClip animAction01;
	// Use this for initialization
	void Start () {
		spriteAnimator = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Space)) {
			ChangeSprite();
		}
	}
	
	void ChangeSprite() {
		
		// Any clip other than WizardIdle, or no clip playing, switches back to idle.
		if (spriteAnimator.IsPlaying("WizardIdle")) {
			spriteAnimator.Play("WizardAction01");	
		}
		else {
			spriteAnimator.Play("WizardIdle");		
		}
	}
}
