using System.Collections.Generic;
using UnityEngine;

/*
 * Resource name registry: maps a name (e.g. "POOF") to its path under Resources (e.g. "Game/Effects/Poof").
 * Filled by InitResourcesCommand and AudioData.
 */
public class ResourceManager : Singleton<ResourceManager>
{
	private Dictionary<string, string> _resources = new Dictionary<string, string>();

	private void Start()
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	public void RegisterResource(string resourceName, string resourcePath)
	{
		_resources[resourceName] = resourcePath;
	}

	public bool ResourceExists(string resourceName)
	{
		return _resources.ContainsKey(resourceName);
	}

	// The path under Resources, or null for an unknown name
	public string GetResourceByName(string resourceName)
	{
		string resourcePath;
		if(_resources.TryGetValue(resourceName, out resourcePath))
		{
			return resourcePath;
		}
		return null;
	}

	// The prefab itself (not an instance)
	public GameObject GetByName(string resourceName)
	{
		string resourcePath = GetResourceByName(resourceName);
		if(resourcePath == null)
		{
			Debug.LogWarning("ResourceManager.GetByName: Unknown resource name: " + resourceName);
			return null;
		}

		GameObject prefab = Resources.Load(resourcePath, typeof(GameObject)) as GameObject;
		if(prefab == null)
		{
			Debug.LogWarning("ResourceManager.GetByName: No prefab at: " + resourcePath);
		}
		return prefab;
	}

	// An instance at the world position, with the prefab's rotation, under the parent (world position kept)
	public GameObject InstantiateByName(string resourceName, Vector3 position = default(Vector3), GameObject parent = null)
	{
		GameObject prefab = GetByName(resourceName);
		if(prefab == null)
		{
			return null;
		}
		return _Instantiate(prefab, position, parent, prefab.transform.rotation);
	}

	public GameObject InstantiateByName(string resourceName, Vector3 position, GameObject parent, Quaternion rotation)
	{
		GameObject prefab = GetByName(resourceName);
		if(prefab == null)
		{
			return null;
		}
		return _Instantiate(prefab, position, parent, rotation);
	}

	private GameObject _Instantiate(GameObject prefab, Vector3 position, GameObject parent, Quaternion rotation)
	{
		GameObject instance = (GameObject)Instantiate(prefab, position, rotation);
		if(parent != null)
		{
			instance.transform.parent = parent.transform;
		}
		return instance;
	}
}
