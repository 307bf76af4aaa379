/*
 * Every NGUI input message is checked against the chosen trigger. When the two match and the
 * component is enabled, Send asks the popup manager to close the assigned popup; with no popup
 * assigned, nothing happens.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a button closes the assigned popup when the chosen trigger fires.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Message")]
public class UIButtonPopupClose : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public GameObject popup;

	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	/// <summary>
	/// OnEnable re-checks hover only after Start has run and the pointer was last over the button.
	/// This lets a mouse-out trigger fire if the pointer left while the component was disabled.
	/// </summary>
	bool mStarted = false;
	bool mHighlighted = false;

	void Start () { mStarted = true; }

	void OnEnable ()
	{
		if (mStarted && mHighlighted)
			OnHover(UICamera.IsHighlighted(gameObject));
	}

	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if (isOver && trigger == Trigger.OnMouseOver ||
				!isOver && trigger == Trigger.OnMouseOut)
			{
				Send();
			}
			// The hover state is recorded only while enabled.
			mHighlighted = isOver;
		}
	}

	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease)
				Send();
		}
	}

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick)
			Send();
	}

	void OnDoubleClick () { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }
	
	void Send ()
	{
		if(popup == null) {
			return;
		}
		Singleton<PopupManager>.Instance.ClosePopup(popup);
	}
}
