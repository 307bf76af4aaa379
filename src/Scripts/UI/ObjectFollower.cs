/*
 * Keeps a GUI element over a world object. Each frame, the target's position plus offset is
 * projected through the main camera to the screen, then back into world space through the object
 * named "GuiCamera". Only axes with a nonzero component in followAxes are overwritten, and
 * FollowObject may be called before or after Start.
 */
using UnityEngine;

public class ObjectFollower : MonoBehaviour {
	private Camera _guiCamera;
	
	private GameObject _followObject;
	private Vector3 _followAxes;
	private Vector3 _followOffset;
	
	// ================================================================================================================
	// INTERACTION ------------------------------------------------------------------------------------------------
	
	void Start() {
		_guiCamera = GameObject.Find("GuiCamera").camera;
		
		// Positions the element immediately if a target was set before Start, so the first frame
		// is not misplaced.
		if(_followObject != null) {
			_SetPosition();
		}
	}
	//----------------------------------------------------------//
	public void FollowObject(GameObject followObject, Vector3 followAxes, Vector3 followOffset) {
		_followObject = followObject;
		_followAxes = followAxes;
		_followOffset = followOffset;
	}
	void Update() {
		if(_followObject != null) {
			_SetPosition();
		}
	}
	
	private void _SetPosition() {
		Vector3 followWorldPos = _followObject.transform.position + _followOffset;
		Vector3 followGuiPos = Camera.main.WorldToScreenPoint(followWorldPos);
		Vector3 followGamePos = _guiCamera.ScreenToWorldPoint(followGuiPos);
		
		Vector3 currentPos = transform.position;
		
		// For example, axes (1, 1, 0) track x and y but keep the element's own z.
		if(_followAxes.x != 0) {
			currentPos.x = followGamePos.x;
		}
		
		if(_followAxes.y != 0) {
			currentPos.y = followGamePos.y;
		}
		
		if(_followAxes.z != 0) {
			currentPos.z = followGamePos.z;
		}
		
		transform.position = currentPos;
	}
}
