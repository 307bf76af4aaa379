/*
 * Shows one life flag whose index is life. It slides in to x -10 when the health value covers that
 * index and out to x -90 when it does not. Flags above the MaxHealth variable are deactivated and
 * parked hidden at once. A MaxHealth event reapplies the last value, and _targetX keeps repeated
 * values from restarting a tween that is already heading to the same place.
 */
using System.Collections;
using UnityEngine;

public class UILifeFlag : UIVarOutput {
	
	#region constants
	private const float    _LOWEST_Y    	= 132f;    // the lower border of the widget
    private const float    _SPACING_Y   	= 90f;     // the gap between each lifemeter cell
	
	private const int SHOWN_X 				= -10;
	private const int HIDDEN_X 				= -90;
	#endregion
    
	#region public variables
	public int    life                      = 0;
	#endregion
	
    #region private variables
	/// <summary>
	/// Holds the destination of the last move. It starts at HIDDEN_X, so the first covered value
	/// slides the flag in.
	/// </summary>
	private float _targetX;
	#endregion
	
    #region protected methods
    protected override void _Init() {
        base._Init();
		_targetX = HIDDEN_X;
		Singleton<EventManager>.Instance.AddEventListener("MaxHealth", _HandleMaxHealthChange);
    }

    protected override void _Cleanup() {
        base._Cleanup();
		if(Singleton<EventManager>.exists)
			Singleton<EventManager>.Instance.RemoveEventListener("MaxHealth", _HandleMaxHealthChange);
    }

    protected override void _SetValue(float val) {

        // Example with MaxHealth 3 and a value of 2: life 3 slides out, life 1 and 2 slide in, and
        // life 4 is deactivated.
        if (life > Singleton<VarManager>.Instance.GetVar<int>("MaxHealth"))
        {
            this.gameObject.SetActive(false);
			
			var _pos = this.transform.localPosition;
			_pos.x = HIDDEN_X;
			this.transform.localPosition = _pos;
			
            _targetX = HIDDEN_X;
        }
        else if (life > val)
        {
			this.gameObject.SetActive(true);
			if (_targetX != HIDDEN_X)
			{
				_Hide();
			}
        }
        else
        {
			this.gameObject.SetActive(true);
			if (_targetX != SHOWN_X)
			{
				_Show();
			}
        }
    }
	
	private void _HandleMaxHealthChange(BaseEvent evt)
	{
		_SetValue(_val);
	}
	
	private void _Hide()
	{
		// Stopping any running tween first keeps a half-finished opposite move from fighting this
		// one.
		iTween.Stop(this.gameObject);
		
		_targetX = HIDDEN_X;
		
		var _data = new Hashtable();
		_data.Add("time", 0.5f);
		_data.Add("islocal", true);
		_data.Add("x", HIDDEN_X);
		_data.Add("easetype", "easeInOutBack");
		
		iTween.MoveTo(this.gameObject, _data);
	}
	
	private void _Show()
	{
		#region dispatch POWERUP TRAIL TARGET event
		Singleton<EventManager>.Instance.DispatchEvent(
			new GameEvent(GameEvent.POWERUP_TRAIL_TARGET_CREATED, this.gameObject));
		#endregion
		
		iTween.Stop(this.gameObject);
		
		_targetX = SHOWN_X;
		
		var _data = new Hashtable();
		_data.Add("time", 0.5f);
		_data.Add("islocal", true);
		_data.Add("x", SHOWN_X);
		_data.Add("easetype", "easeInOutBack");
		
		iTween.MoveTo(this.gameObject, _data);
	}
	#endregion
}
