/*
 * Spawns a ring of rotating ray objects around this object while the state is BASK, and destroys
 * them on any other state change. Start subscribes to state-change events, and the handler chooses
 * whether to create or remove rays. Created rays are kept in one list that removal walks to
 * destroy them. OnDestroy unsubscribes only if the event manager still exists.
 */
using UnityEngine;
using System.Collections;

public class SunRaysManager : MonoBehaviour {
	// Consts
	private const int _CLOCKWISE_RAY_AMOUNT = 6;
	private const int _COUNTER_CLOCKWISE_RAY_AMOUNT = 6;
	private const float _ROTATION_TIME = 8f;
	
	// List of sun rays
	private ArrayList _sunRays;
	
	// Use this for initialization
	void Start () {
		_sunRays = new ArrayList();
		Singleton<EventManager>.Instance.AddEventListener(StateEvent.CHANGE, _HandleStateChange);
	}
	
	void OnDestroy() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE, _HandleStateChange);
		}
	}
	
	private void _HandleStateChange(BaseEvent evt) {
		string newState = (evt as StateEvent).stateName;
		// Every state other than BASK removes the rays, so repeated non-BASK changes just walk an
		// empty list.
		if(newState == "BASK") {
			_CreateSunRays();
		}
		else {
			_RemoveSunRays();
		}
	}
	
	private void _CreateSunRays() {
		// Create clockwise turning rays
		float degreesPerRay = 360f / _CLOCKWISE_RAY_AMOUNT;
		for(int i=0; i < _CLOCKWISE_RAY_AMOUNT; i++) {
			GameObject sunRay = Singleton<ResourceManager>.Instance.InstantiateByName("SUN_RAY", transform.position, gameObject);
			sunRay.transform.Rotate(new Vector3(0f, 0f, degreesPerRay*i));
			
			sunRay.GetComponent<RotationTween>().rotateClockwise = true;
			sunRay.GetComponent<RotationTween>().rotationTime = _ROTATION_TIME;
			
			_sunRays.Add(sunRay);
		}
		
		// Create counter-clockwise turning rays
		degreesPerRay = 360f / _COUNTER_CLOCKWISE_RAY_AMOUNT;
		for(int i=0; i < _COUNTER_CLOCKWISE_RAY_AMOUNT; i++) {
			GameObject sunRay = Singleton<ResourceManager>.Instance.InstantiateByName("SUN_RAY", transform.position, gameObject);
			// The half-step offset puts each counter-clockwise ray between two clockwise ones:
			// with 60 degrees per ray the angles are 30, 90, ... 330.
			sunRay.transform.Rotate(new Vector3(0f, 0f, degreesPerRay*i + degreesPerRay*0.5f));
			
			sunRay.GetComponent<RotationTween>().rotateClockwise = false;
			sunRay.GetComponent<RotationTween>().rotationTime = _ROTATION_TIME;
			
			_sunRays.Add(sunRay);
		}
	}
	
	private void _RemoveSunRays() {
		foreach(GameObject sunRay in _sunRays) {
			Destroy(sunRay);
		}
		// A fresh list ensures already destroyed objects are not handed to Destroy again on the
		// next removal.
		_sunRays = new ArrayList();
	}
}
