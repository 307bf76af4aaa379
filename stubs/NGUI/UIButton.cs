// Stand-in for NGUI 3.x buttons (UIWidgetContainer, UIButtonColor, UIButton, UIImageButton): their enabled state.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour {
}

public class UIButtonColor : UIWidgetContainer {
}

/// <summary>
/// As in NGUI, a button's enabled state is its collider's: NGUI's camera sends OnPress/OnClick only to objects
/// with an enabled collider, so a host that sends them as a touch would skips a disabled one.
/// </summary>
public class UIButton : UIButtonColor {
	public bool isEnabled {
		get {
			Collider col = collider;
			return enabled && col != null && col.enabled;
		}
		set {
			Collider col = collider;
			if(col != null) {
				col.enabled = value;
			}
			else {
				enabled = value;
			}
		}
	}
}

/// <summary>As UIButton: the enabled state is the collider's.</summary>
public class UIImageButton : MonoBehaviour {
	public bool isEnabled {
		get {
			Collider col = collider;
			return col != null && col.enabled;
		}
		set {
			Collider col = collider;
			if(col != null) {
				col.enabled = value;
			}
		}
	}
}
