using UnityEngine;

/// <summary>
/// Active only while the open popup count is within [min, max], inclusive. With the defaults 0..1
/// it shows with no popup or one, and hides at two.
/// </summary>
public class PopupCountActivator : MonoBehaviour {
    public int activePopupCountMin = 0;
	public int activePopupCountMax = 1;

	private void Start () {
		// No check is made at Start. The object keeps its scene state until the first popup event.
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.OPEN, _HandlePopupOpen);
		Singleton<EventManager>.Instance.AddEventListener(PopupEvent.CLOSE, _HandlePopupClose);
	}
	
	private void OnDestroy () {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.OPEN, _HandlePopupOpen);
			Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSE, _HandlePopupClose);
		}
	}
	
	// SHOWING AND HIDING -------------------------------------------------------
	private void _HandlePopupOpen(BaseEvent evt) {
		// Since the popup queue will not have been updated by this point (PopupManager instantiates the prefabs after the event handlers have run)
		// we have to supply it with the new count
		int newOpenPopupCount = Singleton<PopupManager>.Instance.openPopupCount + 1;
		_HandlePopupCountChanged(newOpenPopupCount);
	}
	private void _HandlePopupClose(BaseEvent evt) {
		// Unlike open, close uses the count as PopupManager reports it, with no adjustment.
		int openPopupCount = Singleton<PopupManager>.Instance.openPopupCount;
		_HandlePopupCountChanged(openPopupCount);
	}
	private void _HandlePopupCountChanged(int openPopupCount) {
		if(openPopupCount < this.activePopupCountMin || openPopupCount > this.activePopupCountMax) {
			gameObject.SetActive(false);
		} else {
			gameObject.SetActive(true);
		}
	}
}
