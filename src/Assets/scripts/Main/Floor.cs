/*
 * Creates one house object per world, spaced 40 units apart along x inside a container, and slides
 * that container so a chosen index lands at the container's parent origin. Start spawns the
 * houses, subscribes to selection, game start/end and state events, then syncs with the current
 * selection and world index. The selected house's HouseController gets StartGame, StopGame and
 * Reset as those events arrive. A game start hides every other house until the state returns to
 * MAIN or START.
 */
using UnityEngine;
using System.Collections.Generic;

public class Floor : MonoBehaviour 
{
	#region Properties

	/// <summary>
	/// Write-only; a fractional index places the row between houses, e.g. 1.5 shifts the container
	/// to x = -60.
	/// </summary>
	public float houseIndex
	{
		set
		{
			_UpdateHouseIndex(value);
		}
	}

	/// <summary>
	/// Needs a selected house: _currentHouse stays null until _HandleHouseChange finds one, and
	/// GetComponent on null throws.
	/// </summary>
	public WorldRenderer currentWorldRenderer{
		get{
			return _currentHouse.GetComponent<WorldRenderer>();
		}
	}

	#endregion

	private const float _HOUSE_SPACING = 40f;
	private GameObject _houseContainer;
	private Dictionary<string, GameObject> _houses;
	private GameObject _currentHouse;
	private HouseController _currentHouseController;

	// Use this for initialization
	private void Start()
	{
		_houseContainer = ZentaVel.FindChildByName(gameObject, "HouseContainer");

		_SpawnHouses();
		
		Singleton<EventManager>.Instance.AddEventListener("SelectedHouse", _HandleHouseChange);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_GAME, _HandleGameStart);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_GAME, _HandleGameEnd);
		Singleton<EventManager>.Instance.AddEventListener(StateEvent.CHANGE, _HandleStateChange);
		
		// Called once directly so a house selected before this object existed becomes current.
		_HandleHouseChange(null);
		
		_UpdateHouseIndex(Singleton<WorldManager>.Instance.currentWorldIndex);
	}
	
	private void OnDestroy()
	{
		if (Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener("SelectedHouse", _HandleHouseChange);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleGameStart);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_GAME, _HandleGameEnd);
			Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE, _HandleStateChange);
		}
	}
	
	/// <summary>
	/// Highest top edge among child BoxColliders in world space; it starts at 0, so with no
	/// colliders, or all below zero, it returns 0.
	/// </summary>
	public float GetRealHeight(){
		float maxHeight = 0;
		
		BoxCollider[] boxes = gameObject.GetComponentsInChildren<BoxCollider>();
		
		foreach(Collider c in boxes){
				float colliderMax = c.bounds.max.y;
				if(colliderMax > maxHeight){
					maxHeight = colliderMax;
				}
		}
		
		return maxHeight;
		
	}
	
	#region Private Methods

	private void _SpawnHouses()
	{
		_houses = new Dictionary<string, GameObject>();

		// Counts only houses that spawned, so a failed house moves every later one a slot left.
		int index = 0;
		foreach (string worldName in Singleton<WorldManager>.Instance.worldNames)
		{
			World world = Singleton<WorldManager>.Instance.GetWorldByName(worldName);
			
			GameObject houseObject = _SpawnHouse(world.houseName, index * _HOUSE_SPACING);
			if (houseObject != null)
			{
				HouseController controller = houseObject.GetComponent<HouseController>();
				if (controller)
				{
					controller.Init();
				}
				
				WorldRenderer worldRenderer = houseObject.AddComponent<WorldRenderer>();
				worldRenderer.world = world;
				
				// Keyed by house name; two worlds sharing a house name make Add throw.
				_houses.Add(world.houseName, houseObject);
				index++;
			}
			else
			{
				Debug.LogError("House " + world.houseName + " for World " + world.id + " could not be instatiated!");
			}
		}
	}

	private GameObject _SpawnHouse(string houseName, float xPosition)
	{
		GameObject house = (GameObject) Instantiate(Singleton<ResourceManager>.Instance.GetByName(houseName));
		if (house != null)
		{
			float yPosition = house.transform.localPosition.y;
			// Parenting first makes the following localPosition relative to the container; the
			// prefab's own y is kept.
			house.transform.parent = _houseContainer.transform;
			house.transform.localPosition = new Vector3(xPosition, yPosition, 0);
			
		}

		return house;
	}

	private void _UpdateHouseIndex(float houseIndex)
	{
		// Negative so the house at that index sits at the parent origin, e.g. index 2 gives x =
		// -80.
		_houseContainer.transform.localPosition = new Vector3(-houseIndex * _HOUSE_SPACING, 0, 0);
	}

	#endregion

	#region Event Handlers

	private void _HandleHouseChange(BaseEvent evt)
	{
		// Resets the previous house before switching so its state does not carry over.
		if (_currentHouse != null)
		{
			if (_currentHouseController != null)
			{
				_currentHouseController.Reset();
			}
			_currentHouse = null;
			_currentHouseController = null;
		}

		House selectedHouse = Singleton<HouseManager>.Instance.selectedHouse;

		if (selectedHouse != null)
		{
			// Looks up by varName, which must equal a house name used as a key in _SpawnHouses; a
			// missing key throws.
			_currentHouse = _houses[selectedHouse.varName];
			if (_currentHouse != null)
			{
				_currentHouseController = _currentHouse.GetComponent<HouseController>();
			}
		}
		
		foreach (GameObject houseObject in _houses.Values)
		{
			WorldRenderer worldRenderer = houseObject.GetComponent<WorldRenderer>();
			worldRenderer.UpdateUnlockedState();
		}
	}

	private void _HandleGameStart(BaseEvent evt)
	{
		House selectedHouse = Singleton<HouseManager>.Instance.selectedHouse;
		foreach (string key in _houses.Keys)
		{
			GameObject houseObject = _houses[key];
			// Only the selected house stays active during play; _HandleStateChange reactivates the
			// rest.
			houseObject.SetActive(key == selectedHouse.varName);
		}

		if (_currentHouseController != null)
		{
			_currentHouseController.StartGame();
		}
	}

	private void _HandleGameEnd(BaseEvent evt)
	{
		if (_currentHouseController != null)
		{
			_currentHouseController.StopGame();
		}
	}

	private void _HandleStateChange(BaseEvent evt)
	{
		string stateName = ((StateEvent)evt).stateName;
		if (stateName == "MAIN" || stateName == "START")
		{
			foreach (GameObject houseObject in _houses.Values)
			{
				houseObject.SetActive(true);
			}

			if (_currentHouseController != null)
			{
				_currentHouseController.Reset();
			}

		}
	}

	#endregion
}
