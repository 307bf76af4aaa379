using UnityEngine;

/// <summary>
/// Attaching this script to a button opens the selected popup when the chosen trigger fires,
/// optionally only in a given state or only when no other popup is open.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Message")]
public class UIButtonPopupOpen : MonoBehaviour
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

	public PopupPicker popupPicker;
	
	public StatePicker statePicker;

	public bool onlyInState = false;
	
	public bool onlyAsFirstPopup = false;
	
	/// <summary>
	/// Only the trigger picked here opens a popup. All other input callbacks are ignored.
	/// </summary>
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	bool mStarted = false;
	bool mHighlighted = false;

	void Start () { mStarted = true; }

	void OnEnable ()
	{
		// On re-enable the hover check runs again only if the button was highlighted, so a pointer
		// that left meanwhile still fires OnMouseOut.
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
			// Updated only while enabled. OnEnable relies on it.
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
		// With onlyInState off the state is ignored. With it on, the current state must equal the
		// picked one.
		if(!onlyInState || Singleton<StateManager>.Instance.state == statePicker.selected) {
			// With onlyAsFirstPopup on, nothing opens while any popup is already open; the count
			// must be 0.
			if(!onlyAsFirstPopup || Singleton<PopupManager>.Instance.openPopupCount == 0) {
				Singleton<PopupManager>.Instance.openPopup(popupPicker.selected);
			}
		}
	}
}
