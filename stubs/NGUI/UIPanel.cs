// Stand-in for NGUI 3.x panels and scrolling (UIPanel, UIScrollView, UIDragScrollView, UIGrid, UIProgressBar): state only, no clipping or dragging.
using UnityEngine;

public class UIPanel : MonoBehaviour {
	[SerializeField] private Vector4 mClipRange = Vector4.zero;

	/// <summary>The clip area: centre (x, y) and size (z, w).</summary>
	public Vector4 baseClipRegion {
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>Nothing is clipped here, so nothing has to be moved into view.</summary>
	public bool ConstrainTargetToBounds(Transform target, bool immediate) {
		return false;
	}
}

public class UIScrollView : MonoBehaviour {
	public UIProgressBar verticalScrollBar;

	/// <summary>The content never leaves its bounds here (there is no dragging), so nothing moves.</summary>
	public bool RestrictWithinBounds(bool instant) {
		return false;
	}

	public void UpdateScrollbars(bool recalculateBounds) {
	}
}

public class UIDragScrollView : MonoBehaviour {
	public UIScrollView scrollView;
}

public class UIGrid : UIWidgetContainer {
}

public class UIProgressBar : UIWidgetContainer {
	[SerializeField] private float mValue = 1f;

	public float value {
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
