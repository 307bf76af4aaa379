/*
 * Keeps the camera's pixel rectangle letterboxed or pillarboxed to the aspect ratio recorded at
 * Start. LateUpdate compares the screen size with the size of the last fit and refits only when it
 * has changed.
 */
using UnityEngine;

public class FitCamera : MonoBehaviour {
	private float _screenWidth;
	private float _screenHeight;

	private float _prevWidth;
	private float _prevHeight;

	public FitCamera() {}

	private void Start() {
		_screenWidth = SettingsManager.Instance.screenWidth;
		_screenHeight = SettingsManager.Instance.screenHeight;
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		_CheckValues();
	}

	private void LateUpdate() {
		_CheckValues();
	}

	private void _CheckValues() {
		if (Screen.width != _prevWidth || _prevHeight != Screen.height) {
			setCameraValues();
		}
	}
	
	private void setCameraValues() {
		_prevWidth = Screen.width;
		_prevHeight = Screen.height;

		float currentAspect = _prevWidth/_prevHeight;
		float designedAspect = _screenWidth/_screenHeight;

		// Example with reference 640x1136 and screen 768x1024: 0.75 is not below 0.563, so
		// newWidth = 768 - 1024*0.563 ≈ 191 and the rect starts at x 95 with width 576.
		if(currentAspect < designedAspect){
			// too tall, space on top and bottom
			float newHeight = _prevHeight - (_prevWidth/designedAspect);
			camera.pixelRect = new Rect(0, (int)(newHeight / 2), (int)_prevWidth, (int)(_prevHeight - newHeight));
		} else {
			// too wide, space on left and right
			float newWidth = _prevWidth - (_prevHeight * designedAspect);
			camera.pixelRect = new Rect((int)(newWidth / 2), 0, (int)(_prevWidth - newWidth), _prevHeight);
		}
	}
}
