/*
 * Keeps a mana meter in step with the Mana and MaxMana variables. At game start it hides the meter
 * when an active tutorial has mana disabled.
 */
using UnityEngine;

public class UIManaMeter : MonoBehaviour {
	
	private ManaMeterController _manaMeterContoller;
	
	void Start () {
		
		_manaMeterContoller = this.GetComponentInChildren<ManaMeterController>();
		
		Singleton<EventManager>.Instance.AddEventListener("Mana", _HandleManaChanged);
		Singleton<EventManager>.Instance.AddEventListener("MaxMana", _HandleManaChanged);
		
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_GAME, _HandleStartGame);
	}
	
	void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener("Mana", _HandleManaChanged);
			Singleton<EventManager>.Instance.RemoveEventListener("MaxMana", _HandleManaChanged);
		
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleStartGame);
		}
	}
	
	private void _HandleStartGame(BaseEvent evt)
	{
		gameObject.SetActive(!Singleton<TutorialsManager>.Instance.hasActiveTutorial 
			|| Singleton<TutorialsManager>.Instance.currentTutorial.manaEnabled);
	}
	
	private void _HandleManaChanged(BaseEvent evt)
	{
		// Both events this handler listens to are cast to int variable events, so they must carry
		// int data.
		var varEvent				= (VarEvent<int>) evt;
		var data 					= (VarData<int>) varEvent.data;
		
		// A rise in the value marks this meter as a power-up trail target.
		if (data.previousVal < data.val)
		{
			#region dispatch POWERUP TRAIL TARGET event
			Singleton<EventManager>.Instance.DispatchEvent(
				new GameEvent(GameEvent.POWERUP_TRAIL_TARGET_CREATED, this.gameObject));
			#endregion
		}
		
		// The meter is set from the current Mana variable rather than the event value, so a
		// MaxMana change redraws it too.
		_manaMeterContoller.SetMana(Singleton<VarManager>.Instance.GetVar<int>("Mana"));
	}
}
