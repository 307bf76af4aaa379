/*
 * Moves a background camera on CameraEvent.MOVE by dividing the main camera's offset from a rest
 * point (y 13, size 14) by distance, so a larger distance means less movement and zoom. For
 * example, distance 2 and camera y 23 give y = (23 - 13) / 2 + 13 = 18.
 */
using UnityEngine;

public class ParallaxCamera : MonoBehaviour {
	public float	distance = 1.0f;

	private float	_defaultY = 13.0f;
	private float	_defaultZ = 14.0f;

	public ParallaxCamera() {}

	private void Start() {
		EventManager.Instance.AddEventListener(CameraEvent.MOVE, _HandleCameraMove);
	}

	private void OnDestroy() {
		if (EventManager.exists) EventManager.Instance.RemoveEventListener(CameraEvent.MOVE, _HandleCameraMove);
	}

	private void _HandleCameraMove(BaseEvent evt) {
		Vector3 cameraPos = (Vector3)evt.data;

		Vector3 pos = gameObject.transform.localPosition;
		pos.y = ((cameraPos.y - _defaultY) / distance) + _defaultY;
		gameObject.transform.localPosition = pos;

		camera.orthographicSize = ((cameraPos.z - _defaultZ) / distance) + _defaultZ;
	}
}
