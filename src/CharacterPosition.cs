/*
 * Stores where a character stands on a platform as a point and normal in the platform's local
 * space. It converts them to world space or attaches a character there.
 */
using UnityEngine;

public class CharacterPosition {
	// Caller - Character
	#region
	public GameObject platform;
	public Vector3 localSurfacePosition;
	public Vector3 localSurfaceNormal;
	#endregion

	// Internal
	#region
	private const float _CHARACTER_HEIGHT = 1f;

	public void placeCharacterOnPlatform(GameObject character) {
		character.transform.parent = platform.transform;
		character.transform.localPosition = localSurfacePosition;
		// The normal is added as a world-space offset after parenting, lifting the character by
		// _CHARACTER_HEIGHT times the normal's length.
		character.transform.position += localSurfaceNormal * _CHARACTER_HEIGHT;
		character.transform.up = localSurfaceNormal;
	}

	public float getPlatformHeight() {
		Vector3 worldPosition = platform.transform.TransformPoint(localSurfacePosition);
		return worldPosition.y;
	}

	public Vector3 getPlatformPosition() {
		Vector3 center = platform.transform.TransformPoint(localSurfacePosition);
		
		return center;
	}
	
	public Vector3 getSurfaceNormal() {
		Vector3 origin = platform.transform.TransformPoint(localSurfacePosition);
		// Transforming two points and subtracting gives the normal with the platform's rotation
		// and scale applied; it is not normalized.
		Vector3 normalEnd = platform.transform.TransformPoint(localSurfacePosition + localSurfaceNormal);
		
		return normalEnd - origin;
	}
	#endregion
}
