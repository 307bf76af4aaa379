/*
 * Plays a short blast effect that removes itself when it starts. Two CAST_BLAST objects are
 * created at this object's position: one grows from nothing and one shrinks from a larger size,
 * both over 0.3 seconds. A value tween on this object then fades both blasts' alpha from 1 to 0
 * through _UpdateAlphaTween. Its completion callback destroys the blasts and this object. The
 * blasts list is the state shared between Start and the two callbacks.
 */
using UnityEngine;
using System;
using System.Collections;

public class CastBlastManager : MonoBehaviour {
	// Caller
	#region
	#endregion

	// Internal
	#region
	private ArrayList blasts;

	private void Start() {
		blasts = new ArrayList();

		// create hollow blast
		GameObject blastToTween = Singleton<ResourceManager>.Instance.InstantiateByName("CAST_BLAST", gameObject.transform.position, gameObject);

		// make it small
		blastToTween.transform.localScale = new Vector3(0, 0, 1);

		// tween the scale
		Hashtable tweenParams1 = new Hashtable();
		tweenParams1.Add("name", "blast1tween");
		tweenParams1.Add("scale", new Vector3(10, 10, 1));
		tweenParams1.Add("time",  0.3f);
		tweenParams1.Add("islocal",  true);
		tweenParams1.Add ("easetype", iTween.EaseType.linear);

		iTween.ScaleTo(blastToTween, tweenParams1);

		blasts.Add(blastToTween);



		blastToTween = Singleton<ResourceManager>.Instance.InstantiateByName("CAST_BLAST", gameObject.transform.position, gameObject);
		
		blastToTween.transform.localScale = new Vector3(5, 5, 1);
		
		// tween the scale
		Hashtable tweenParams2 = new Hashtable();
		tweenParams2.Add("name", "blast2tween");
		tweenParams2.Add("scale", new Vector3(1, 1, 1));
		tweenParams2.Add("time",  0.3f);
		tweenParams2.Add("islocal",  true);
		tweenParams2.Add ("easetype", iTween.EaseType.linear);
		
		iTween.ScaleTo(blastToTween, tweenParams2);
		
		blasts.Add(blastToTween);

		// tween the gradient color
		Hashtable colorParams1 = new Hashtable();
		colorParams1.Add("from",  1);
		colorParams1.Add("to", 0);
		colorParams1.Add("time",  0.3f);
		colorParams1.Add("delay",  0.01f);
		colorParams1.Add("onupdate",  "_UpdateAlphaTween");
		colorParams1.Add("onupdatetarget",  gameObject);
		colorParams1.Add ("oncomplete", "_CompleteAlphaTween");
		colorParams1.Add ("oncompletetarget", gameObject);
		colorParams1.Add ("easetype", iTween.EaseType.linear);
		
		// The tween targets this object rather than a blast, so one fade drives both blasts, and
		// the callbacks are found by name on this object. Since the fade is linear from 1 to 0
		// over 0.3 s after a 0.01 s delay, alpha is 0.5 about 0.16 s in.
		iTween.ValueTo(gameObject, colorParams1);
	}

	private void _UpdateAlphaTween(float val) {
		foreach(GameObject blast in blasts) {
			if(blast != null) {
				tk2dSprite blastSprite = blast.GetComponent<tk2dSprite>();
				// The sprite color is a struct, so it is copied, changed and assigned back.
				Color newColor = blastSprite.color;
				newColor.a = val;
				blastSprite.color = newColor;
			}
		}
	}

	private void _CompleteAlphaTween() {
		foreach(GameObject blast in blasts) {
			Destroy((UnityEngine.Object)(blast));
		}


	
		Destroy((UnityEngine.Object)(gameObject));
	}
	#endregion

	private void Update() {
	}
	
	
}
