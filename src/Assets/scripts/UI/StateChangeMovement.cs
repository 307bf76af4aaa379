/*
 * Moves its GameObject to a local x,y target when the global state changes to one of its listed
 * states. It tweens with iTween for states and jumps at once for instantStates. Several of these
 * components can share one GameObject: starting a move clears the busy flag on the others and
 * stops every tween on the object, so the newest move wins. Tween callbacks reach every component
 * by message, so each handler ignores calls meant for another instance before raising
 * movementStarted or movementComplete.
 */
using UnityEngine;
using System;
using System.Collections;

public class StateChangeMovement : MonoBehaviour
{
  public event Action<StateChangeMovement> movementStarted;
  public event Action<StateChangeMovement> movementComplete;

  public string label;
  public StatePicker[] states;
  public StatePicker[] instantStates;
  public Vector2 targetPos = new Vector2();
  public float time;
  public float delay;
  public iTween.EaseType ease = iTween.EaseType.easeOutExpo;

  public bool atTargetPos
  {
    get
    {
      return gameObject.transform.localPosition.x == targetPos.x &&
        gameObject.transform.localPosition.y == targetPos.y;
    }
  }

  /// <summary>
  /// True from the start of a move until its completion; while it is set, new moves on this
  /// component are ignored.
  /// </summary>
  private bool _tweening;

  void Start()
  {
    Singleton<EventManager>.Instance.AddEventListener(StateEvent.CHANGE, _HandleStateChange);
    // Applies the current state at once, so the object starts in place rather than waiting for the
    // next change.
    _MoveForState(Singleton<StateManager>.Instance.state);
  }

  void OnDestroy()
  {
    iTween.Stop(gameObject);
    if (Singleton<EventManager>.exists)
    {
      Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE, _HandleStateChange);
    }
  }

  void _HandleStateChange(BaseEvent evt)
  {
    string stateName = (evt as StateEvent).stateName;
    _MoveForState(stateName);
  }

  protected virtual void _MoveForState(string stateName)
  {
    // Tweened states are checked before instant ones, so a state listed in both lists tweens.
    foreach (StatePicker _state in states)
    {
      if (stateName == _state.selected)
      {
        Move();
        return;
      }
    }

    foreach (StatePicker _state in instantStates)
    {
      if (stateName == _state.selected)
      {
        Move(true);
        return;
      }
    }
  }

  public virtual void Move(bool instant = false)
  {
    _Move(instant);
  }

  private void _Move(bool instant)
  {
    if (_tweening)
    {
      // don't stop things from happening
      return;
    }

    StateChangeMovement[] otherSCMs =
      gameObject.GetComponents<StateChangeMovement>();

    int numSCMs = otherSCMs.Length;
    for (int i = 0; i < numSCMs; i++)
    {
      if (otherSCMs[i] != this)
      {
        otherSCMs[i].HostileTakeOver();
      }
    }

    iTween.Stop(gameObject);

    _tweening = true;

    if (instant)
    {
      gameObject.transform.localPosition = new Vector3(
        targetPos.x,
        targetPos.y,
        gameObject.transform.localPosition.z
      );
      _HandleTweenComplete(this);
    }
    else
    {
      // When the object is already in place, the move completes at once without raising
      // movementStarted.
      if (atTargetPos)
      {
        _HandleTweenComplete(this);
        return;
      }

      Hashtable param = new Hashtable();
      param.Add("time", time);
      param.Add("delay", delay);
      param.Add("islocal", true);
      // Without a delay the tween runs in real time and is not affected by the time scale.
      if (delay == 0)
      {
        param.Add("ignoretimescale", true);
      }
      param.Add("x", targetPos.x);
      param.Add("y", targetPos.y);
      param.Add("easetype", ease);
      // iTween calls these methods by name on the GameObject and passes this as the parameter.
      param.Add("onstart", "_HandleTweenStarted");
      param.Add("onstarttarget", gameObject);
      param.Add("onstartparams", this);
      param.Add("oncomplete", "_HandleTweenComplete");
      param.Add("oncompletetarget", gameObject);
      param.Add("oncompleteparams", this);
      iTween.MoveTo(gameObject, param);
    }
  }

  private void _HandleTweenStarted(StateChangeMovement stm)
  {
    if (stm != this)
    {
      // this event is not for u
      return;
    }

    if (movementStarted != null)
    {
      movementStarted(this);
    }
  }

  private void _HandleTweenComplete(StateChangeMovement stm)
  {
    if (stm != this)
    {
      // this event is not for u
      return;
    }

    _tweening = false;
    if (movementComplete != null)
    {
      movementComplete(this);
    }
  }

  public void HostileTakeOver()
  {
    _tweening = false;
  }

  /// <summary>
  /// Moves the first component whose label matches by calling _Move directly, so any override of
  /// Move is bypassed. If no label matches, nothing happens.
  /// </summary>
  public static void MoveExternal(GameObject go, string label, bool instant = false)
  {
    StateChangeMovement[] sCMs = go.GetComponents<StateChangeMovement>();
    foreach (StateChangeMovement sCM in sCMs)
    {
      if (sCM.label == label)
      {
        sCM._Move(instant);
        break;
      }
    }
  }
}
