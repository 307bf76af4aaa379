// Stand-in for NGUI 3.x buttons (UIWidgetContainer, UIButtonColor, UIButton, UIImageButton): their enabled state.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour {
}

public class UIButtonColor : UIWidgetContainer {
}

/// <summary>A disabled button gets no touches: NGUI's camera sends OnPress/OnClick only to enabled buttons.</summary>
public class UIButton : UIButtonColor {
	[SerializeField] private bool mIsEnabled = true;

	public bool isEnabled {
		get { return enabled && mIsEnabled; }
		set { mIsEnabled = value; }
	}
}

public class UIImageButton : MonoBehaviour {
	[SerializeField] private bool mIsEnabled = true;

	public bool isEnabled {
		get { return mIsEnabled; }
		set { mIsEnabled = value; }
	}
}
