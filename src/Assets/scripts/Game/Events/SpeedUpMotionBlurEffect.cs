/*
 * Fades its object's alpha from 0.25 to 0 over 0.15 seconds, moves it 0.1 further along z on every
 * tween update, and then destroys the object.
 */
using UnityEngine;

public class SpeedUpMotionBlurEffect : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		iTween.ValueTo(this.gameObject,iTween.Hash(
			"from", 0.25f, 
			"to", 0f, 
			"time", 0.15f, 
			"delay", 0.0f,
			"includeChildren", false,
			"onupdate", "OnUpdateTween", 
			"oncomplete", "_DestroyObject",
			"oncompletetarget", this.gameObject)
		);
		
	}

	/// <summary>
	/// value is the current alpha passed in by the ValueTo tween.
	/// </summary>
	void OnUpdateTween(float value)
	{
		Vector3 pos = this.gameObject.transform.position;
		pos.z += 0.1f;
		this.gameObject.transform.position = pos;
		TK2dUtil.ChangeAlphaColor(this.gameObject, value);
	}

	void _DestroyObject()
	{
		GameObject.Destroy(this.gameObject);
	}
}
