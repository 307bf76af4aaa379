/*
 * Sets the main camera's height and orthographic size each frame from the game state and tower
 * height, tweening toward each new target. LateUpdate picks a target: fixed in menu states, zoomed
 * out to the tower height when _zoom is set, and otherwise following the spawn height.
 * setTransform starts the Lerp coroutine only when the target changes. Each tween step goes
 * through the cameraPos setter, which moves the camera, copies position and size to the mirror
 * cameras, dispatches CameraEvent.MOVE and stores CameraHeight. Background scale values may grow
 * before a tween and are set to fit the target after it.
 */
using UnityEngine;
using System.Collections;

public class ZoomCamera : MonoBehaviour {
	private float _prevScaleX = 1.0f;
	private float _prevScaleY = 1.0f;

	private const int DEFAULT_SCREEN_HEIGHT = 1136;
	private const int MIN_SCREEN_HEIGHT = 960;
	private const int MAX_SCREEN_HEIGHT = 1920;

	private const int DEFAULT_CAMERA_SIZE = 14;
	private const int BACKGROUND_CAMERA_SCALE = 12;

	public Camera				bgcamera;
	public BrickManager			brickManager;
	public Camera[]				mirrorCameras;
	public float				moveDuration = 0.5f;

	private float _prevWidth;
	private float _prevHeight;

	private const float			_HORIZONTAL_OFFSET_BUFFER = 3.0f;
	private float				_minSize;
	private float				_minY;
	private float				_zoomedOutPaddingBottom;
	private bool				_zoom;

	private float				_prevSize;
	private float				_prevY;

	private Vector3 _cameraPos = new Vector3(0, 0, 0);
	/// <summary>
	/// Packs the camera y into y and the orthographic size into z; x is ignored.
	/// </summary>
	private Vector3 cameraPos {
		get {
			return _cameraPos;
		} set {
			_cameraPos = value;
			Vector3 pos = gameObject.transform.localPosition;
			pos.y = _cameraPos.y;
			gameObject.transform.localPosition = pos;
			camera.orthographicSize = _cameraPos.z;

			foreach (Camera childCamera in mirrorCameras) {
				childCamera.transform.localPosition = transform.localPosition;
				childCamera.orthographicSize = camera.orthographicSize;
			}
			Singleton<EventManager>.Instance.DispatchEvent(new CameraEvent(CameraEvent.MOVE, _cameraPos));
			// Orthographic size is half the view height, so CameraHeight is the world y of the
			// view's bottom edge.
			Singleton<VarManager>.Instance.SetVar("CameraHeight", pos.y - camera.orthographicSize);
		}
	}

	public ZoomCamera() {}

	private void Start() {
		setCameraValues();
		Reset();
	}

	public void Reset() {
		// Stopping coroutines first keeps a running Lerp from overwriting the position set below.
		StopAllCoroutines();

		// Zeroed targets make the next setTransform call see a change and start a tween.
		_prevSize = 0.0f;
		_prevY = 0.0f;
		_prevScaleX = 1.0f;
		_prevScaleY = 1.0f;
		_zoom = false;
		Vector3 v = new Vector3();
		v.y = _minY;
		v.z = _minSize;
		// This assignment snaps the camera with no tween.
		cameraPos = v;
		scaleBackgroundDown(v.y, v.z);
	}

	private void setCameraValues() {
		_prevWidth = Screen.width;
		_prevHeight = Screen.height;

		int height = SettingsManager.Instance.screenHeight;
		// The division is done on integers before the halving. A screen height of 3000 gives 42000
		// / 1136 = 36, halved to 18, while 1136 gives 14 / 2 = 7, which the floor raises to 14.
		_minSize = (DEFAULT_CAMERA_SIZE * height) / DEFAULT_SCREEN_HEIGHT;
		_minSize *= 0.5f;
		if (_minSize < 14) _minSize = 14;
		_minY = _minSize;
		// Because _minY was just set to _minSize, this padding is zero.
		_zoomedOutPaddingBottom = _minSize - _minY;
	}

	private void LateUpdate() {
		if (Screen.width != _prevWidth || _prevHeight != Screen.height) {
			setCameraValues();
			tweenCamera();
		}

		float height2 = Singleton<VarManager>.Instance.GetVar<float>("Height");
		if (height2 < SettingsManager.Instance.minTowerHeight) height2 = SettingsManager.Instance.minTowerHeight;
		float brickHeight = (height2) + Singleton<SettingsManager>.Instance.brickSpawnOffset - 1.0f; // height of a brick spawnd to the left of the tower

		// Menu-like states pin the camera at size 15 and y 14, whatever the tower height.
		if (Singleton<StateManager>.Instance.state == "MAIN" || Singleton<StateManager>.Instance.state == "START" || Singleton<StateManager>.Instance.state == "MENU" || Singleton<StateManager>.Instance.state == "SUB_MENU" || Singleton<StateManager>.Instance.state == "LOADING" || Singleton<StateManager>.Instance.state == "MISSION_UPDATE") {
			setTransform(15.0f, 14.0f);
		} else if (_zoom) {
			// Example with zero padding and zoom factor 1: height 40 gives size 20 and y 19, so
			// the view spans -1 to 39.
			float size = ((height2) + _zoomedOutPaddingBottom) / 2.0f;

			size /= Singleton<SettingsManager>.Instance.cameraBaskZoomFactor;

			if (size < _minSize) size = _minSize;
			float y = size - _zoomedOutPaddingBottom - 1.0f;

			setTransform(size, y);
		} else {
			// This keeps the view top at brickHeight plus cameraTopOffset, and y does not drop
			// below _minY.
			float y = brickHeight - _minSize + Singleton<SettingsManager>.Instance.cameraTopOffset;
			if (y < _minY) y = _minY;
			setTransform(_minSize, y);
		}
	}

	private void setTransform(float sizeIn, float yIn) {
		// This runs every frame, but only a changed target restarts the tween, so a steady target
		// lets the Lerp finish.
		if (_prevSize != sizeIn || _prevY != yIn) {
			_prevY = yIn;
			_prevSize = sizeIn;
			tweenCamera();
		}
	}

	/// <summary>
	/// Moves from the current state to the (_prevY, _prevSize) target. On the last frame 1 -
	/// time/originalTime reaches or passes 1, and Vector3.Lerp clamps it, so the camera lands
	/// exactly on the target.
	/// </summary>
	IEnumerator Lerp(float time) {
		Vector3 sourceVector = new Vector3();
		sourceVector.y = gameObject.transform.localPosition.y;
		sourceVector.z = camera.orthographicSize;
		Vector3 targetVector = new Vector3();
		targetVector.y = _prevY;
		targetVector.z = _prevSize;

		float originalTime = time;

		scaleBackgroundUp(_prevY, _prevSize);

		while(time > 0) {
			time -= Time.deltaTime;
			Vector3 resultVector = Vector3.Lerp(sourceVector, targetVector, 1 - (time/originalTime));
			cameraPos = resultVector;
			yield return null;
		}

		scaleBackgroundDown(_prevY, _prevSize);
	}
	
	private void tweenCamera() {
		// Only one tween runs at a time, and a new target starts from wherever the camera is now.
		StopAllCoroutines();
		StartCoroutine(Lerp(moveDuration));
	}

	/// <summary>
	/// Example: y 14 and size 14 give top 28, so sizeX = ceil(1.4) + 1 = 3 and sizeY = ceil(1.4) +
	/// 1 = 3.
	/// </summary>
	private void scaleBackgroundUp(float pos, float ortSize) {
		float top = pos + ortSize;
		float left = ortSize;

		float sizeX = Mathf.Ceil(left/10.0f) + 1.0f;
		float sizeY = Mathf.Ceil(top/20.0f) + 1.0f;
		if (_prevScaleX < sizeX || _prevScaleY < sizeY) {
			scaleTo(sizeX, sizeY);
		}
	}

	private void scaleBackgroundDown(float pos, float ortSize) {
		float top = pos + ortSize;
		float left = ortSize;

		float sizeX = Mathf.Ceil(left/10.0f) + 1.0f;
		float sizeY = Mathf.Ceil(top/20.0f) + 1.0f;
		scaleTo(sizeX, sizeY);
	}

	private void scaleTo(float scaleX, float scaleY) {
		_prevScaleX = scaleX;
		_prevScaleY = scaleY;
	}

	public float getTop() {
		return transform.localPosition.y + camera.orthographicSize;
	}

	public void zoomToggle() {
		_zoom = !_zoom;
	}

	public void setZoom(bool v) {
		_zoom = v;
	}

	public void gameOver() {
		_zoom = true;
	}

	/// <summary>
	/// The target size minus 14; it reads -14 right after Reset until a new target is set.
	/// </summary>
	public float zoomedOutDiff {
		get {
			return _prevSize - DEFAULT_CAMERA_SIZE;
		}
	}

	/// <summary>
	/// 14 divided by the current size, so a size of 28 gives 0.5. targetZoomFactor uses the target
	/// size instead.
	/// </summary>
	public float zoomFactor {
		get {
			return DEFAULT_CAMERA_SIZE / camera.orthographicSize;
		}
	}

	public float targetZoomFactor {
		get {
			return DEFAULT_CAMERA_SIZE / _prevSize;
		}
	}

	public static bool IsRetinaIpad() {
		return false;
	}

	/// <summary>
	/// Converts the screen size from pixels to inches through FingerGestures and treats widths over
	/// 3.3 inches as tablets.
	/// </summary>
	public static bool IsTablet() {
		Vector2 size = FingerGestures.Convert(new Vector2(Screen.width, Screen.height), DistanceUnit.Pixels, DistanceUnit.Inches);
		
		return size.x  > 3.3f;
	}
}
