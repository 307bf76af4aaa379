/*
 * Counts the trigger colliders entering and leaving this object and keeps them in a list; on exit
 * a collider is removed only if it is in the list.
 */
using UnityEngine;
using System.Collections;

public class TriggerTest : MonoBehaviour {
	public int numCollisions = 0;
	public ArrayList colliders = new ArrayList();
	
	void OnTriggerEnter(Collider collider) {
		numCollisions++;
		colliders.Add(collider);
	}
	
	void OnTriggerExit(Collider collider) {
		numCollisions--;
		
		if(colliders.Contains(collider)) {
			colliders.Remove(collider);
		}
	}
}
