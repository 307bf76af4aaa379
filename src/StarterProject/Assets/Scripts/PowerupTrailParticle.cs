/*
 * Flies a particle toward targetButton, mapping the button from GUI-camera screen space into
 * main-camera world space each frame. The particle starts in a small random direction and bends
 * toward the target as attraction climbs from 0 toward 1 (0.3, then 0.51, then 0.657). The first
 * step that would overshoot ends the trail and schedules destruction half a second later; a
 * missing button destroys it at once.
 */
using UnityEngine;

public class PowerupTrailParticle : MonoBehaviour {
	private Vector3 randomDirection;
	public GameObject targetButton;
	private float attraction;
	private float velocity;
	private bool trailActive;
	
	void Start () {
		trailActive = true;
		velocity = Random.Range(40f, 50f);
		attraction = 0f;
		float range = 0.3f;
		randomDirection = new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0f);
		randomDirection.Normalize();
	}

	void Update () {
		if (targetButton == null) {
			_DoDestroy();
			return;
		}

		Vector3 screenPos = GameObject.Find("GuiCamera").camera.WorldToScreenPoint(targetButton.transform.position);
		screenPos = GameObject.Find("Main Camera").camera.ScreenToWorldPoint(screenPos);
		screenPos.z = transform.position.z;
		
		Vector3 myPos = transform.position;
		Vector3 direction = (screenPos - myPos);
		Vector3 targetDirection = direction;
		targetDirection.Normalize ();
		Vector3 mixed = Vector3.Slerp(randomDirection, targetDirection, attraction);

		attraction += (1f-attraction) * 0.3f;
		
		float speed = velocity * Time.deltaTime;
		mixed.Scale(new Vector3(speed, speed));

		if (trailActive && mixed.sqrMagnitude > direction.sqrMagnitude) {
			trailActive = false;
			Invoke("_DoDestroy", 0.5f);
			return;
		}

		// After the trail has ended, steps are shortened to land exactly on the target, so the
		// particle stays on the button until it is destroyed.
		if (mixed.sqrMagnitude > direction.sqrMagnitude) {
			speed = direction.magnitude / mixed.magnitude;
			mixed.Scale(new Vector3(speed, speed));
		}
		
		myPos += mixed;
		transform.position = myPos;
		
	}
	
	private void _DoDestroy(){
		Destroy(this.gameObject);
	}
}
