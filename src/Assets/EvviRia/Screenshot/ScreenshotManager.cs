using UnityEngine;
using System.IO;
using System;
using System.Collections;
using System.Collections.Generic;
/**
* 
* Singleton object to take screenshots of app.
* Any camera with a ScreenshotCamera in it's game projects will have their views taken in the screenshot.
* STILL DOES NOT RENDER UI ELEMENT CORRECTLY! (UI element need to be drawn to a render texture at (0,0) to be displayed in the screenshot correctly)
* 
*/
public class ScreenshotManager : Singleton<ScreenshotManager> {
	
	public event Action<string> screenshotSaved;
	
	public const string DEFAULT_FILENAME = "screenshot";
	private Texture2D _screenshot;
	private string _screenshotFilePath;
	private Camera[] _captureCameras;
	private bool _initialized;
	/// <summary>
	/// A zero or negative width or height means full screen. _CheckCaptureArea fills it in from the
	/// Screen size.
	/// </summary>
	public Rect captureArea = new Rect(0,0,0,0);

	public Texture2D screenshot {
		get {return _screenshot;}
	}
	
	public string screenshotFilePath {
		get {return _screenshotFilePath;}
	}
	
	void Start () {
		Init();
	}
	
	public void Init() {
		if (_initialized) {
			return;
		}

		DontDestroyOnLoad(this);
		UpdateCaptureCameras();
		_CheckCaptureArea();
		
		_initialized = true;
	}
	
	public void UpdateCaptureCameras() {
		List<Camera> captureCameras = new List<Camera>();

		foreach(Camera c in Camera.allCameras) {
			if (c.GetComponent<ScreenshotCamera>() != null) {
				captureCameras.Add(c);
			}
		}
		
		// Sorted by ascending depth, so lower-depth cameras render first and higher ones draw over
		// them in the shared texture.
		captureCameras.Sort(
			delegate(Camera c1, Camera c2)
			{
				  return c1.depth.CompareTo(c2.depth);
			}
		);
		
		_captureCameras = captureCameras.ToArray();
	}
	
	/**
	* Take a screenshot of the app. Will find cameras in their depth order.
	*/
	public void TakeScreenshot(string filePath = "") {
		if (string.IsNullOrEmpty(filePath)) {
			// The default path, <persistentDataPath>/screenshot.png, is overwritten by each call
			// without a path.
			filePath = Application.persistentDataPath + "/" + DEFAULT_FILENAME + ".png";
		}
		StartCoroutine(_TakeScreenshot(filePath));
	}
	
	public void CleanUpScreenshot() {
		Destroy(_screenshot);
		_screenshot = null;
	}
	
	private void _CheckCaptureArea() {
		if (captureArea.width <= 0) {
			captureArea.width = Screen.width;
		}
		if (captureArea.height <= 0) {
			captureArea.height = Screen.height;
		}
	}
	
	private IEnumerator _TakeScreenshot(string filePath) {
		// We should only read the screen buffer after rendering is complete
		yield return new WaitForEndOfFrame();
		_CheckCaptureArea(); //will make sure the value is set
		// Cameras are collected again for each shot, so cameras created after Init are included.
		UpdateCaptureCameras();
		_screenshot = new Texture2D((int)captureArea.width, (int)captureArea.height, TextureFormat.RGB24, false);
		RenderTexture rt = new RenderTexture((int)captureArea.width, (int)captureArea.height, 24);
		// Render the camera's view.
		foreach(Camera cam in _captureCameras) {
			cam.targetTexture = rt;
			cam.Render();
			// Cleared so the camera renders to the screen again.
			cam.targetTexture = null;
		}
		RenderTexture.active = rt;
		// Read screen contents into the texture
		_screenshot.ReadPixels(captureArea, 0, 0);
		_screenshot.Apply();
		RenderTexture.active = null;
		rt.Release();
		Destroy(rt);
		byte[] bytes = _screenshot.EncodeToPNG();
		File.WriteAllBytes(filePath, bytes);
		_screenshotFilePath = filePath;
		
		if (screenshotSaved != null) {
			// Raised only after the file is written, with its path.
			screenshotSaved.Invoke(filePath);
		}
	}
}
