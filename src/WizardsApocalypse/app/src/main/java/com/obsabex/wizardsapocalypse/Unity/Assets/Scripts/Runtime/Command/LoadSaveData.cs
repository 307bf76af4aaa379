/*
 * Loads saved data through SaveDataManager and logs when Load reports success. It then registers
 * the END_GAME event and fourteen named values as save triggers, whether or not the load
 * succeeded.
 */
using UnityEngine;

public class LoadSaveDataCommand : AbstractCommand
{
	public LoadSaveDataCommand() : base()
	{
		
	}
	
	public override void Execute()
	{
		Debug.Log("LoadSaveDataCommand");
		
		if(SaveDataManager.Instance.Load())
		{
			Debug.Log("Savedata loaded!");
		}

		// The game-over event constant comes first; each string after it is registered the same
		// way, by name.
		SaveDataManager.Instance.RegisterSaveEvent(GameEvent.END_GAME);
		SaveDataManager.Instance.RegisterSaveEvent("Coins");
		SaveDataManager.Instance.RegisterSaveEvent("SelectedHouse");
		SaveDataManager.Instance.RegisterSaveEvent("SelectedHat");
		SaveDataManager.Instance.RegisterSaveEvent("SelectedMask");
		SaveDataManager.Instance.RegisterSaveEvent("SelectedOutfit");
		SaveDataManager.Instance.RegisterSaveEvent("SelectedStaff");
		SaveDataManager.Instance.RegisterSaveEvent("SelectedWorld");
		SaveDataManager.Instance.RegisterSaveEvent("BricksEarned");
		SaveDataManager.Instance.RegisterSaveEvent("NOT_GENUINE_POPUP_SHOWN");
		SaveDataManager.Instance.RegisterSaveEvent("QUALITY_POPUP_SHOWN");
		SaveDataManager.Instance.RegisterSaveEvent("MUSIC_ON");
		SaveDataManager.Instance.RegisterSaveEvent("SFX_ON");
		SaveDataManager.Instance.RegisterSaveEvent("SELECTED_LANGUAGE");
		SaveDataManager.Instance.RegisterSaveEvent("HIGH_QUALITY");
	}
	
}
