/*
 * On each game start, spawns three ruin pieces at fixed heights on alternating sides of the game
 * world, each with a poof effect.
 */
using UnityEngine;

public class RuinPlatformManager : MonoBehaviour
{
	void Start ()
	{
		EventManager.Instance.AddEventListener(GameEvent.START_GAME, _HandleGameStart);
	}
	
	private void OnDestroy()
	{
		if (EventManager.exists)
		{
			EventManager.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleGameStart);
		}
	}
	
	private void _HandleGameStart(BaseEvent evt)
	{
		_SpawnRuin(37, -4, 1);
		_SpawnRuin(130, 4, 2);
		_SpawnRuin(180, -4, 1);
	}
	
	private void _SpawnRuin(float baseY, float baseX, int type)
	{
		GameObject gameWorld = GameObject.Find("GameWorld");
		GameObject ruin;
		// type selects the prefab RUIN_PART1 or RUIN_PART2, parented to the GameWorld object.
		ruin = Singleton<ResourceManager>.Instance.InstantiateByName("RUIN_PART" + type, Vector3.zero, gameWorld);
		Vector3 pos;
		pos = new Vector3();
		// Subtracting GameWorld's current y puts the ruin at world height baseY even after the
		// world has moved, provided GameWorld is unscaled and unrotated.
		pos.y = baseY - gameWorld.transform.position.y;
		pos.z = 5;
		pos.x = baseX;
		Vector3 scale;
		// Pieces placed on the left are mirrored by negating their x scale.
		if (pos.x < 0)
		{
			scale = ruin.transform.localScale;
			scale.x *= -1;
			ruin.transform.localScale = scale;
		}
		ruin.transform.localPosition = pos;
		Singleton<ResourceManager>.Instance.InstantiateByName("POOF", pos, null);
		ruin.transform.localRotation = new Quaternion();
	}
	
	void Update ()
	{
	
	}
}
