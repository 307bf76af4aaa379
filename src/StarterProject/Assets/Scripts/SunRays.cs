/*
 * Builds a fan of ray sprites around this object and fades them in and out together. Start creates
 * six clockwise rays with a 6 s rotation and six counter-clockwise rays with a 12 s rotation, each
 * set 60 degrees apart. FadeIn and FadeOut tween an alpha factor between 0 and 0.8 over 0.4 s and
 * pass each value to every ray. A finished FadeOut destroys this object, and OnDestroy stops its
 * tweens and destroys the rays.
 */
using UnityEngine;
using System.Collections;

public class SunRays : MonoBehaviour {

	private const int _CLOCKWISE_RAY_AMOUNT = 6;
	private const int _COUNTER_CLOCKWISE_RAY_AMOUNT = 6;
	private const float _ROTATION_TIME_MIN = 5f;
	private const float _ROTATION_TIME_MAX = 8f;

	/// <summary>
	/// Top edge is fully transparent white and the bottom is half-transparent, until SetColors
	/// replaces them.
	/// </summary>
	Color _topColor = new Color(1,1,1, 0);
	Color _bottomColor = new Color(1,1,1, 0.498f);
	
	ArrayList _sunRays;
	
	void Start () {
		// Skips creation if CreateSunRays already ran before Start.
		if (_sunRays == null) {
			CreateSunRays();
		}
	}
	
	void OnDestroy() {
		iTween.Stop(gameObject);
		_RemoveSunRays();
	}
	
	public void CreateSunRays() {
		_sunRays = new ArrayList();
		// Integer division, so 360 / 6 gives 60 degrees. A count that does not divide 360 would
		// truncate the angle, for example 7 gives 51.
		float angle = 360 / _CLOCKWISE_RAY_AMOUNT;
		for (int i = 0; i < _CLOCKWISE_RAY_AMOUNT; i++) {
			_CreateSunRay(true, 6f, i * angle);
		}
		
		angle = 360 / _COUNTER_CLOCKWISE_RAY_AMOUNT;
		for (int i = 0; i < _COUNTER_CLOCKWISE_RAY_AMOUNT; i++) {
			_CreateSunRay(false, 12f, angle * i);
		}
	}
	
	void _CreateSunRay(bool rotateClockwise, float rotationTime, float angle) {
		GameObject sunRay = Singleton<ResourceManager>.Instance.InstantiateByName("SUN_RAY", transform.position, gameObject);
		sunRay.transform.Rotate(new Vector3(0, 0, angle));
		RotationTween rt = sunRay.GetComponent<RotationTween>();
		rt.rotateClockwise = rotateClockwise;
		rt.rotationTime = rotationTime;
		sunRay.layer = gameObject.layer;
		
		sunRay.transform.localScale = new Vector3(1, 0.5f, 1);
		
		sunRay.GetComponent<SunRayGradient>().Init(1);
		sunRay.GetComponent<SunRayGradient>().SetColors(_topColor, _bottomColor);
		
		_sunRays.Add(sunRay);
	}
	
	/// <summary>
	/// The colors are stored so rays created later use them too; existing rays are updated at once.
	/// </summary>
	public void SetColors(Color top, Color bottom) {
		_topColor = top;
		_bottomColor = bottom;
		if (_sunRays != null) {
			foreach (GameObject sunRay in _sunRays) {
				SunRayGradient g = sunRay.GetComponent<SunRayGradient>();
				g.SetColors(top, bottom);
			}
		}
	}
	
	void _RemoveSunRays() {
		if (_sunRays != null) {
			foreach (GameObject sunRay in _sunRays) {
				Destroy(sunRay);
			}
		}
		_sunRays = new ArrayList();
	}
	
	public void FadeIn() {
		float from = 0;

		if (_sunRays != null) {
			foreach (GameObject sunRay in _sunRays) {
				if (sunRay != null) {
					SunRayGradient g = sunRay.GetComponent<SunRayGradient>();
					g.SetAlphaFactor(from);
				}
			}
		}
		
		Hashtable tweenParams = new Hashtable();
		tweenParams.Add("from", from);
		tweenParams.Add("to", 0.8f);
		tweenParams.Add("time", 0.4f);
		tweenParams.Add("onupdate", "_UpdateAlphaTween");
		tweenParams.Add("onupdatetarget", gameObject);
		tweenParams.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, tweenParams);
	}
	
	public void FadeOut() {
		Hashtable tweenParams = new Hashtable();
		tweenParams.Add("from", 0.8f);
		tweenParams.Add("to", 0);
		tweenParams.Add("time", 0.4f);
		tweenParams.Add("onupdate", "_UpdateAlphaTween");
		tweenParams.Add("onupdatetarget", gameObject);
		tweenParams.Add("oncomplete", "_CompleteFadeOut");
		tweenParams.Add("oncompletetarget", gameObject);
		tweenParams.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, tweenParams);
	}
	
	/// <summary>
	/// Skips rays that have already been destroyed.
	/// </summary>
	private void _UpdateAlphaTween(float val) {
		foreach (GameObject sunRay in _sunRays) {
			if (sunRay != null) {
				sunRay.GetComponent<SunRayGradient>().SetAlphaFactor(val);
			}
		}
	}
	
	private void _CompleteFadeOut() {
		Destroy(gameObject);
	}

}
