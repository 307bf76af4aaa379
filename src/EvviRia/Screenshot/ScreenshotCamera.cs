/*
 * Marker component with no behaviour; ScreenshotManager includes only cameras that carry it.
 */
using UnityEngine;

public class ScreenshotCamera : MonoBehaviour {
	
	void Start () {
	
	}
	
}
