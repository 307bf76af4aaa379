/*
 * Highlights the page indicator matching the selected world: children named PageIndicatorWhite are
 * collected and sorted by local x, and on each world selection only the one at the current world's
 * index is active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIWorldPagination : MonoBehaviour
{
	private List<GameObject> _pageIndicators;

	// Use this for initialization
	void Start ()
	{
		_pageIndicators = new List<GameObject>(ZentaVel.GetChildGameObjects(gameObject, "PageIndicatorWhite"));
		// Sorting left to right makes list index i match world index i whatever the hierarchy
		// order.
		_pageIndicators.Sort(delegate(GameObject p1, GameObject p2) {return p1.transform.localPosition.x.CompareTo(p2.transform.localPosition.x);});

		Singleton<EventManager>.Instance.AddEventListener("SelectedWorld", _HandleWorldSelected);
		_HandleWorldSelected(null);
	}

    private void OnDestroy()
	{
        if (Singleton<EventManager>.exists)
        {
            Singleton<EventManager>.Instance.RemoveEventListener("SelectedWorld", _HandleWorldSelected);
        }
	}
	
	private void _HandleWorldSelected(BaseEvent evt)
	{
		int selectedWorldIndex = Singleton<WorldManager>.Instance.currentWorldIndex;
		
		
		// An index outside the list leaves every indicator off.
		for(int i=0; i<_pageIndicators.Count; i++)
		{
			if(i == selectedWorldIndex)
				_pageIndicators[i].SetActive(true);
			else
				_pageIndicators[i].SetActive(false);
		}
	}
}
