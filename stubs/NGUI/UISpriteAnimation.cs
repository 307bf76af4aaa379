// Stand-in for NGUI 3.x UISpriteAnimation and UIAnchor: nothing is animated or laid out.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour {
	/// <summary>Restarts the animation from its first frame: there are no frames to show here.</summary>
	public void Reset() {
	}
}

public class UIAnchor : MonoBehaviour {
	public Camera uiCamera;
}
