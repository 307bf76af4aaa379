/*
 * Lays out one WorldItemList per world side by side, 2000 units apart inside the child named
 * Container, and scrolls that container so the list for a world index, which may be fractional, is
 * in view. Lists are stored by world id, and a language change refreshes every table.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldItemListContainer : MonoBehaviour{
	private const float _WORLD_ITEM_LIST_SPACING = 2000;

	private GameObject _container;
	private Dictionary<string, WorldItemList> _lists;

	public float worldIndex{
		set{
			// Write-only: setting the value just scrolls the container.
			_UpdateWorldIndex(value);
		}
	}

	public WorldItemList currentWorldItemList{
		// Dictionary lookup throws KeyNotFoundException if no list was stored for the selected
		// world, for example before Start has run.
		get{ return _lists[Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld")]; }
	}

	// Use this for initialization
	void Start(){
		_container = ZentaVel.FindChildByName(gameObject, "Container");

		_SpawnLists();

		_UpdateWorldIndex(Singleton<WorldManager>.Instance.currentWorldIndex);

		Singleton<EventManager>.Instance.AddEventListener("SELECTED_LANGUAGE", _HandleLanguageChanged);
	}

	void OnDestroy(){
		if(Singleton<EventManager>.exists){
			Singleton<EventManager>.Instance.RemoveEventListener("SELECTED_LANGUAGE", _HandleLanguageChanged);
		}
	}

	public void UpdateLists(){
		if(_lists != null){
			foreach(WorldItemList worldItemList in _lists.Values){
				worldItemList.UpdateTable();
			}
		}
	}

	private void _SpawnLists(){
		_lists = new Dictionary<string, WorldItemList>();

		int index = 0;
		foreach(string worldName in Singleton<WorldManager>.Instance.worldNames){
			World world = Singleton<WorldManager>.Instance.GetWorldByName(worldName);
			// index rises only on a successful spawn, so a failed spawn leaves no gap in the row.
			GameObject spawnedList = _SpawnList(index * _WORLD_ITEM_LIST_SPACING);
			if(spawnedList != null){
				WorldItemList worldItemList = spawnedList.GetComponent<WorldItemList>();
				if(worldItemList){
					worldItemList.world = world;
				}

				// If the prefab has no WorldItemList, null is stored under the id; a repeated
				// world id makes Dictionary.Add throw.
				_lists.Add(world.id, worldItemList);

				index++;
			} else {
				Debug.LogError("WorldItemList for World " + world.id + " could not be instantiated!");
			}
		}
	}

	private GameObject _SpawnList(float xPosition){
		GameObject list = (GameObject)Object.Instantiate(Singleton<ResourceManager>.Instance.GetByName("WorldItemList"));
        if(list != null){
            list.transform.parent = _container.transform;
            list.transform.localScale = Vector3.one;
            list.transform.localPosition = new Vector3(xPosition, 0, 0);
        }

        return list;
	}

	private void _UpdateWorldIndex(float worldIndex){
		// Example: index 1.5 gives x = -3000, halfway between the second and third lists.
		_container.transform.localPosition = new Vector3(-worldIndex * _WORLD_ITEM_LIST_SPACING, 0, 0);
	}

	private void _HandleLanguageChanged(BaseEvent e){
		UpdateLists();
	}
}
