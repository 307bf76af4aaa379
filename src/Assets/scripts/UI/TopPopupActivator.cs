/*
 * Shows or hides its GameObject depending on whether the top popup is one of popupPickers. On a
 * match it takes the value of activateForPopup, and on no match it takes the opposite value.
 */
using UnityEngine;

public class TopPopupActivator : MonoBehaviour
{
  public PopupPicker[] popupPickers;
  public bool activateForPopup;

  void Start()
  {
    // The listeners stay registered while the object is inactive, which lets a later popup event
    // switch it back on.
    Singleton<EventManager>.Instance.AddEventListener(PopupEvent.OPEN, _HandlePopupOpen);
    Singleton<EventManager>.Instance.AddEventListener(PopupEvent.CLOSE, _HandlePopupClose);
  }

  void OnDestroy()
  {
    if (Singleton<EventManager>.exists)
    {
      Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.OPEN, _HandlePopupOpen);
      Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSE, _HandlePopupClose);
    }
  }

  private void _HandlePopupOpen(BaseEvent evt)
  {
    string popupName = evt.data as string;
    _HandleTopPopupChanged(popupName);
  }

  private void _HandlePopupClose(BaseEvent evt)
  {
    // After a close, the closed popup is no longer on top, so the name of the popup now on top is
    // taken from the PopupManager.
    string popupName = Singleton<PopupManager>.Instance.topPopupName;
    _HandleTopPopupChanged(popupName);
  }

  private void _HandleTopPopupChanged(string topPopupName)
  {
    bool found = false;
    foreach (PopupPicker popupPicker in popupPickers)
    {
      if (topPopupName == popupPicker.selected)
      {
        found = true;
        break;
      }
    }

    bool isActive = found ? activateForPopup : !activateForPopup;
    gameObject.SetActive(isActive);
  }
}
