/*
 * Static helpers for walking Unity's transform hierarchy. They find direct children or ancestors
 * by name, collect child objects and components, and apply a layer to a whole subtree. Searches
 * for children look only one level down unless a method recurses explicitly. Searches for parents
 * climb through transform.parent until they find a match or reach the root.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public static class ZentaVel 
{
	public static T FindInChildrenByName<T>(GameObject parent, string name) where T : Component
	{
		// Transform.Find matches a direct child by name, or a slash-separated path, rather than
		// deeper descendants; a missing child gives null.
		var obj = parent.transform.Find(name);
		return obj == null ? null : obj.gameObject.GetComponent<T>();
	}

	public static GameObject FindChildByName(this GameObject parent, string name)
	{
		var obj = parent.transform.Find(name);

		return obj == null ? null : obj.gameObject;
	}

	public static GameObject FindParentByName(GameObject child, string name)
	{
		// Starts from the parent, so the child's own name is never matched; reaching the root
		// returns null.
		var obj = child.transform.parent;
		if(obj == null || obj.gameObject == null)
        {
			return null;
        }

		// Logs each ancestor visited while climbing.
		Debug.Log("parent.gameObject.name " + obj.gameObject.name);
		if (obj.gameObject.name == name)
        {
			return obj.gameObject;
        }

		return FindParentByName(obj.gameObject, name);
	}

	public static GameObject[] GetChildGameObjects(GameObject parent, string name)
	{
		List<GameObject> obj = new List<GameObject>();

		if (parent != null)
		{
			foreach (Transform transform in parent.transform)
			{
				// A null or empty name matches every direct child; a null parent gives an empty
				// array.
				if (string.IsNullOrEmpty(name) || name == transform.gameObject.name)
				{
					obj.Add(transform.gameObject);
				}
			}
		}

		return obj.ToArray();
	}

	public static GameObject[] GetChildGameObjects(GameObject parent)
	{
		return GetChildGameObjects(parent, string.Empty);
	}

	public static T CreateMonoBehaviourObject<T>() where T : Component
	{
		GameObject gameObject = new GameObject();
		// Names the new object after the component type's full name.
		gameObject.name = typeof(T).ToString();
		return gameObject.AddComponent<T>();
	}

	public static T FindComponentInParent<T>(GameObject child, bool includeChild = false) where T : Component
	{
		GameObject parentGo = null;
		// With includeChild set, the child itself is checked first; the recursion then passes
		// false and climbs one parent at a time until it finds a match or reaches the root.
		if (child != null && (includeChild || child.transform.parent != null))
		{
			parentGo = includeChild ? child : child.transform.parent.gameObject;
			T retComp = parentGo.GetComponent<T>();
			if (retComp == null)
			{
				//using recursion since components can exist on the root parent w/o any children
				return FindComponentInParent<T>(parentGo, false);
			}
			else
			{
				return retComp;
			}
		}

		return null;
	}

	public static List<T> GetComponentsInChildrenRecursively<T>(GameObject parent) where T : Component
	{
		List<T> list = new List<T>();
		GameObject[] children = GetChildGameObjects(parent);

		// Works depth-first: each child's components are added before those of its descendants,
		// and the parent's own components are left out.
		foreach (GameObject child in children)
		{
			list.AddRange(child.GetComponents<T>());
			list.AddRange(GetComponentsInChildrenRecursively<T>(child));
		}

		return list;
	}

	public static void SetLayerRecursively(GameObject go, int layer)
	{
		// Sets the layer on go and on every descendant.
		go.layer = layer;

		for (int i=0; i<go.transform.childCount; i++)
		{
			GameObject child = go.transform.GetChild(i).gameObject;
			SetLayerRecursively(child, layer);
		}
	}
}
