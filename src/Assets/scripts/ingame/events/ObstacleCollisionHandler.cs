/*
 * On its first collision, disables the object's collider and removes the object. Over 0.5 s with
 * easeInExpo it scales to 4× and moves back to startPos, then destroys itself. InitDestroy can
 * also be called directly.
 */
using UnityEngine;
using System.Collections;

public class ObstacleCollisionHandler : MonoBehaviour {

	public ObstacleSpawn obstacleSpawn;
	public Vector3 startPos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision collision) {
		// Disabling the collider keeps further contacts from restarting the tweens.
		collider.enabled = false;
		InitDestroy();
	}
	
	public void InitDestroy() {
		Hashtable args = new Hashtable();
		args.Add("scale", new Vector3(4, 4, 1));
		args.Add("easetype", "easeInExpo");
		args.Add("time", 0.5f);
		iTween.ScaleTo(gameObject, args);

		args = new Hashtable();
		args.Add("position", startPos);
		args.Add("easetype", "easeInExpo");
		args.Add("time", 0.5f);
		args.Add("oncomplete", "DestroyObstacle");
		args.Add("oncompletetarget", gameObject);
		iTween.MoveTo(gameObject, args);
	}
	
	void DestroyObstacle() {
		GameObject.Destroy(gameObject);		
	}
	
}
