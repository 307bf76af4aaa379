/*
 * Base class for perks. UsePerk does nothing unless _available is true; otherwise it runs the
 * subclass's _ConsumePerk and then sends POWERUP_USED with the selected var name. Availability
 * starts false through _ResetPerk in Start and is switched by EnablePerk, DisablePerk or subclass
 * logic, while the available setter ignores assignments.
 */
using UnityEngine;

public class Perk : MonoBehaviour 
{
	public BrickManager 	brickManager;

	protected bool _available;

	public int 				spawnProbabilityWeight = 1;
	public VarPicker 		varPicker = new VarPicker();
	public VarPicker		inGamePowerUpIconPicker = new VarPicker();
	
	public bool available
	{
		get { return _available; }
		set {}
	}
	
	public virtual void OnDestroy(){}
	
	void Start () 
	{
		_ResetPerk();
	}	

	public void UsePerk()
	{
		if(!_available) 
			return;

		_ConsumePerk();
		_DispatchUsedEvent();
	}

	protected virtual void _DispatchUsedEvent()
	{
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.POWERUP_USED, varPicker.selected));
	}

	protected virtual void _ResetPerk()
	{
		_available = false;
	}

	protected virtual void _ConsumePerk(){}

	protected virtual void _OnPerkConsumed()
	{
		_ResetPerk();
	}

	protected virtual int GetPerkLevel()
	{
		return Singleton<VarManager>.Instance.GetVar<int>(varPicker.selected);
	}
	
	public void EnablePerk()
	{
		_available = true;
	}
	
	public void DisablePerk()
	{
		_available = false;
	}
}
