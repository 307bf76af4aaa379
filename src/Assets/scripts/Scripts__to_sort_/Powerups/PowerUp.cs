/*
 * Base class for power-ups: it holds the enabled flag, reads the level from a VarManager variable
 * named by the id, and raises Executed, Completed and AvailabilityChanged to listeners. Execute
 * checks the flag and runs the subclass _Execute, then dispatches POWERUP_USED and records the
 * highest level used. Subclasses call _OnPowerUpExecuted, which disables the power-up again, and
 * call _OnPowerUpCompleted when their effect ends.
 */
using UnityEngine;

public class PowerUp : DataItem
{
	
	public delegate void PowerUpEventHandler(PowerUp powerUp);
	
	public static string _BUTTON = "_BUTTON";

	public int spawnProbabilityWeight = 1;

	public event PowerUpEventHandler Executed;
	public event PowerUpEventHandler Completed;
	public event PowerUpEventHandler AvailabilityChanged;
		
	protected bool _instant = false;
	public bool instant {
		
		get { return _instant; }
	}
	
	protected Vector3 _pickupPosition;
	public Vector3 pickupPosition {
		
		set { _pickupPosition = value; }
	}
	
	protected bool _available = false;

	public bool available {
		
		get {
		
			return _available;
		}
	}
	
	/// <summary>
	/// Negative stored values read as 0; no upper bound is applied here.
	/// </summary>
	public int level {
		
		get {
		
			int lvl = Singleton<VarManager>.Instance.GetVar<int>(id);
			
			if(lvl < 0) {
			
				lvl = 0;
			}
			
			return lvl;
		}
	}
	
	/// <summary>
	/// Separate from available: this is true only while Mana is above zero, whereas available is
	/// the flag set by Enable and Disable.
	/// </summary>
	public bool isAvailable {
		
		get {
		
			return _GetIsAvailable();
		}
	}

	public PowerUp(string powerUpIdIn) : base(powerUpIdIn) {
		// An EventManager event whose name is the id itself triggers AvailabilityChanged.
		Singleton<EventManager>.Instance.AddEventListener(id, HandleAvailabilityChange);
	}
	
	public override string ToString()
	{
		return(id);
	}
	
	public virtual void Cleanup() {}
	
	public void OnDestroy() {
		
		if(Singleton<EventManager>.exists){
			Singleton<EventManager>.Instance.RemoveEventListener(id, HandleAvailabilityChange);
		}
	}
	
	//============================
	// AvailabilityStates
	//============================
	public virtual bool Execute() {
		
		// A disabled power-up returns true and does nothing; false comes only when _Execute
		// refuses, and then no event is sent and no variable changes.
		if (!_available) {
			return true;
		}
		
		if (!_Execute()) {
			return false;
		}
		
		// Dispatched after _Execute returns, so any Executed listeners raised inside it have
		// already run.
		_DispatchUsedEvent();
		
		if (level > Singleton<VarManager>.Instance.GetVar<int>("MaxPowerupLevelUsed")) {
			Singleton<VarManager>.Instance.SetVar<int>("MaxPowerupLevelUsed", level);
		}
		
		return true;
	}

	public void Enable() {

		_available = true;
	}
	
	public void Disable() {

		_available = false;
	}

	//============================
	// Sub-class implementations
	//============================
	protected virtual bool _Execute() {
		return true;
	}
	
	protected virtual void _Reset() {
		
		_available = false;
	}
	
	private void HandleAvailabilityChange(BaseEvent evt) {

		_OnAvailabilityChanged();
	}
	
	
	
	//============================
	// EventDispatch
	//============================
	protected virtual void _OnPowerUpExecuted() {
		// _Reset clears _available, so Enable must be called again before the next Execute can
		// act.
		_Reset();
		if (Executed != null) {
			Executed(this);
		}
	}
	
	protected virtual void _OnPowerUpCompleted() {
		if (Completed != null) {
			Completed(this);
		}
	}
	
	protected virtual void _OnAvailabilityChanged() {
		if (AvailabilityChanged != null) {
			AvailabilityChanged(this);
		}
	}
	
	//============================
	// External Event Dispatch
	//============================
	protected virtual void _DispatchUsedEvent() {
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.POWERUP_USED, id));
	}
	
	//============================
	// Utillity
	//============================
	protected virtual bool _GetIsAvailable() {

		return Singleton<VarManager>.Instance.GetVar<int>("Mana") > 0;
	}
}
