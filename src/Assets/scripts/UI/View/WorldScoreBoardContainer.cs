/*
 * Spawns one WorldScoreBoard prefab per world, 2000 units apart on x inside the Container child,
 * gives each its World, and scrolls the container so the current world index is in view.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldScoreBoardContainer : MonoBehaviour{
	private const float _WORLD_SCORE_BOARD_SPACING = 2000;

	private GameObject _container;
	private Dictionary<string, WorldItemList> _lists;

	public float worldIndex{
		set{
			_UpdateWorldIndex(value);
		}
	}

	// Use this for initialization
	void Start(){
		_container = ZentaVel.FindChildByName(gameObject, "Container");

		_SpawnScoreBoards();

		_UpdateWorldIndex(Singleton<WorldManager>.Instance.currentWorldIndex);
	}

	void OnDestroy(){
	}

	private void _SpawnScoreBoards(){
		int index = 0;
		foreach(string worldName in Singleton<WorldManager>.Instance.worldNames){
			World world = Singleton<WorldManager>.Instance.GetWorldByName(worldName);
			// index rises only on a successful spawn, so boards stay evenly spaced.
			GameObject spawnedList = _SpawnScoreBoard(index * _WORLD_SCORE_BOARD_SPACING);
			if(spawnedList != null){
				WorldScoreBoard worldItemList = spawnedList.GetComponent<WorldScoreBoard>();
				if(worldItemList){
					worldItemList.world = world;
				}

				index++;
			} else {
				Debug.LogError("WorldItemList for World " + world.id + " could not be instantiated!");
			}
		}
	}

	private GameObject _SpawnScoreBoard(float xPosition){
		GameObject list = (GameObject)Object.Instantiate(Singleton<ResourceManager>.Instance.GetByName("WorldScoreBoard"));
		if(list != null){
			list.transform.parent = _container.transform;
			list.transform.localScale = Vector3.one;
			list.transform.localPosition = new Vector3(xPosition, 0, 0);
		}

		return list;
	}
	
	private void _UpdateWorldIndex(float worldIndex){
		// Example: index 2 gives x = -4000, bringing the third board to the origin.
		_container.transform.localPosition = new Vector3(-worldIndex * _WORLD_SCORE_BOARD_SPACING,0,0);
	}
}
