/*
 * Enables or disables the UIImageButton on this GameObject depending on whether the current world
 * is unlocked and its unlock has already been shown. Start subscribes to the world-selection and
 * unlock-shown events and evaluates once at once; OnDestroy unsubscribes. The disable flag inverts
 * the outcome.
 */
using UnityEngine;

public class UIEnableButtonOnWorldUnlock : MonoBehaviour 
{
    public bool disable = false;
    private UIImageButton _button;

	// Use this for initialization
	private void Start () 
    {
        _button = gameObject.GetComponent<UIImageButton>();

        if (_button == null)
        {
            Debug.LogWarning("No UIImageButton present in GameObject " + name);
            return;
        }

        Singleton<EventManager>.Instance.AddEventListener("SelectedWorld", _HandleWorldChanged);
        Singleton<EventManager>.Instance.AddEventListener(GameEvent.WORLD_UNLOCK_SHOWN, _HandleWorldChanged);
        _HandleWorldChanged(null);
	}

    private void OnDestroy()
	{
        if (Singleton<EventManager>.exists)
        {
            Singleton<EventManager>.Instance.RemoveEventListener("SelectedWorld", _HandleWorldChanged);
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.WORLD_UNLOCK_SHOWN, _HandleWorldChanged);
        }
	}

    private void _HandleWorldChanged(BaseEvent evt)
    {
        // Both conditions must hold: with disable false the button is enabled only for an
        // unlocked, already-announced world, and with disable true that mapping is reversed.
        if (Singleton<WorldManager>.Instance.currentWorld.unlocked && Singleton<WorldManager>.Instance.currentWorld.unlockShown)
        {
            _button.isEnabled = !disable;
        }
        else
        {
            _button.isEnabled = disable;
        }
    }

}
