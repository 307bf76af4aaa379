using UnityEngine;
using System.Collections.Generic;

public class GraphicalEffect : Effect
{
	// The objects the effect moves, with the local positions they had when it started
	
	public void SetTargetObjects(List<GameObject> targetObjects)
	{
		_targetObjects = new List<GameObject>(targetObjects);
		_initialPositions = new Dictionary<GameObject, Vector3>();
		
		for(int i = 0; i < _targetObjects.Count; ++i)
		{
			_initialPositions[_targetObjects[i]] = _targetObjects[i].transform.localPosition;
		}
	}
	
	// Member vars
	
	protected List<GameObject> _targetObjects;
	protected Dictionary<GameObject, Vector3> _initialPositions;
}
