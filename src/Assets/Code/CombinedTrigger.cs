using UnityEngine;

/// <summary>
/// Combined trigger.
/// </summary>
/// <remarks>
/// This class uses child triggers to make a wider collision area for the coin.
/// </remarks>
public class CombinedTrigger : MonoBehaviour {
	public TriggerTest[] children;
		
	void Start() {
		children = gameObject.GetComponentsInChildren<TriggerTest>();
	}
	
	/// <summary>
	/// Sum of numCollisions over the child triggers. Start replaces any inspector value. Returns 0
	/// when none were found.
	/// </summary>
	public int getCollisions() {
		int c = 0;
		if(children != null) {
			foreach(TriggerTest trigger in children) {
				c += trigger.numCollisions;
			}
		}
		
		return c;
	}
}
