/*
 * Turns NGUI input messages into running the power-up chosen by varPicker, with the trigger field
 * deciding which message fires it. Each frame it checks whether that power-up is available,
 * sliding the button out to x 154 when it is missing or unavailable and back to x 0 when it
 * returns. Enemy cast start and stop events disable and re-enable the component. That pauses the
 * polling and makes the input handlers ignore messages.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Message")]
public class UIPerkButton : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        OnDoubleClick
    }

    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren = false;

	#region private variables
    /// <summary>
    /// mStarted keeps OnEnable from replaying hover before Start has run; mHighlighted remembers
    /// the last hover state.
    /// </summary>
    private bool mStarted = false;
	private bool mHighlighted = false;

	private int _bricksPlaced;
	private bool _perkAvailable = true;
	#endregion

	#region public variables
	public VarPicker varPicker								= new VarPicker();
	#endregion

    void Start()
    {
		Singleton<EventManager>.Instance.AddEventListener(EnemyEvent.CAST_START, _HandleCastStart);
        Singleton<EventManager>.Instance.AddEventListener(EnemyEvent.CAST_STOP, _HandleCastStop);
		
        mStarted = true;
    }
	
	void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(EnemyEvent.CAST_START, _HandleCastStart);
        	Singleton<EventManager>.Instance.RemoveEventListener(EnemyEvent.CAST_STOP, _HandleCastStop);
		}
	}

    void OnEnable()
    {
        // On re-enable, hover is replayed with the current highlight, so a hover change made while
        // disabled still reaches OnMouseOver or OnMouseOut.
        if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject));
    }

    void OnDisable()
    {
    }

    void OnHover(bool isOver)
    {
		if (enabled)
        {
            if (((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)))
            {
                Send();
            }
            mHighlighted = isOver;
        }
    }

    void OnPress(bool isPressed)
    {
		if (enabled)
        {
            if (isPressed && trigger == Trigger.OnPress
				|| !isPressed && trigger == Trigger.OnRelease)
            {
                Send();
            }
        }
    }

    void Update()
    {
		if (!enabled)
			return;
		
		var _powerUpByIdType = Singleton<PowerUpManager>.Instance.GetPowerUpById(varPicker.selected);
		
		// _perkAvailable starts true, so a power-up that is missing on the first frame slides the
		// button out once. The flag then keeps the slide from repeating every frame.
		if (_perkAvailable)
        {
            if (_powerUpByIdType == null || !_powerUpByIdType.available)
            {
				_perkAvailable = false;
				MoveOut();
			}
        }
        
        if (!_perkAvailable && _powerUpByIdType != null && _powerUpByIdType.available)
		{
			_perkAvailable = true;
			MoveIn("easeOutBack");
		}
    }

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            Send();
        }
    }

    void OnDoubleClick()
    {
        if (enabled && trigger == Trigger.OnDoubleClick)
        {
            Send();
        }
    }

	private void Send()
	{
		#region execute perk if available
		// Nothing runs when the selected power-up is missing or unavailable.
		var _powerUpByIdType = Singleton<PowerUpManager>.Instance.GetPowerUpById(varPicker.selected);
		
		if (_powerUpByIdType != null && _powerUpByIdType.available)
		{
			_powerUpByIdType.Execute();
		}
		#endregion
	}

	#region stacking animation
    private void MoveOut()
    {
        var _data = new Hashtable();
        _data.Add("time", 0.2f);
        _data.Add("islocal", true);
        _data.Add("x", 154);
        _data.Add("easetype", "easeInBack");

        iTween.MoveTo(this.gameObject, _data);
    }

    private void MoveIn(string _easeType)
    {
        var _data = new Hashtable();
        _data.Add("time", 0.4f);
        _data.Add("islocal", true);
        _data.Add("x", 0);
        _data.Add("easetype", _easeType);
		// When the slide-in ends, iTween calls reactivateBoost on this object by name. That sets
		// enabled to true even if a cast had disabled the component.
		_data.Add("oncomplete", "reactivateBoost");
		_data.Add("oncompletetarget", this.gameObject);


        iTween.MoveTo(this.gameObject, _data);
    }
	
	private void reactivateBoost()
	{
		enabled = true;
	}
	#endregion

    private void _HandleCastStart(BaseEvent evt)
    {
        enabled = false;
    }

    private void _HandleCastStop(BaseEvent evt)
    {
        enabled = true;
    }
}
