/*
 * Relays the start and end of StateChangeMovement tweens on the same GameObject as global game
 * events. Start collects the movement components, narrows them to the first one whose label
 * matches when a label is set, and subscribes to both events; OnDestroy unsubscribes from that
 * same array. Each handler dispatches a GameEvent named by its picker unless the selection is
 * empty or NONE.
 */
using UnityEngine;

public class StateChangeMovementEventDispatcher : MonoBehaviour
{
    public string label;

    public EventPicker movementStartEvent;
    public EventPicker movementCompleteEvent;

    private StateChangeMovement[] stateChangeMovements;

    void Start()
    {
        stateChangeMovements = gameObject.GetComponents<StateChangeMovement>();
        if (stateChangeMovements == null || stateChangeMovements.Length == 0)
        {
            Debug.LogWarning("No StateChangeMovement Components found on GameObject [" + gameObject.name + "]");
            return;
        }
        // With a label set but no component carrying it, the array stays whole and every movement
        // on the object is subscribed.
        if (!string.IsNullOrEmpty(label))
        {
            foreach (StateChangeMovement tween in stateChangeMovements)
            {
                if (tween.label == label)
                {
                    stateChangeMovements = new StateChangeMovement[1] { tween };
                    break;
                }
            }
        }
        foreach (StateChangeMovement tween in stateChangeMovements)
        {
            tween.movementStarted += _HandleMovementStarted;
            tween.movementComplete += _HandleMovementComplete;
        }
    }

    void OnDestroy()
    {
        if (stateChangeMovements != null)
        {
            foreach (StateChangeMovement tween in stateChangeMovements)
            {
                tween.movementStarted -= _HandleMovementStarted;
                tween.movementComplete -= _HandleMovementComplete;
            }
        }
    }

    /// <summary>
    /// Only real tweens raise movementStarted, so instant moves and moves that are already at the
    /// target reach just the complete handler.
    /// </summary>
    void _HandleMovementStarted(StateChangeMovement stm)
    {
        if (!string.IsNullOrEmpty(movementStartEvent.selected) &&
          movementStartEvent.selected != GameEvent.NONE)
        {

            Singleton<EventManager>.Instance.DispatchEvent(
              new GameEvent(movementStartEvent.selected));
        }
    }

    void _HandleMovementComplete(StateChangeMovement stm)
    {
        if (!string.IsNullOrEmpty(movementCompleteEvent.selected) &&
          movementCompleteEvent.selected != GameEvent.NONE)
        {

            Singleton<EventManager>.Instance.DispatchEvent(
              new GameEvent(movementCompleteEvent.selected));
        }
    }
}
