/*
 * Moves its object right along local x at a random whole-number speed from 10 to 49 units per
 * real-time second. Once x passes 800 it jumps back 1600, so the cloud loops.
 */
using UnityEngine;

public class PopupBackgroundCloudBehaviour : MonoBehaviour
{
	private const int 	BOUNDS = 800;
	private float		velocity;
	private float		_previousTime;

	private void Start()
	{
		_previousTime = Time.realtimeSinceStartup;
		velocity = Random.Range(10,50);
	}

	private void Update()
	{
		Vector3 pos = transform.localPosition;
		float delta = Time.realtimeSinceStartup - _previousTime;
		_previousTime = Time.realtimeSinceStartup;

		pos.x += velocity * delta;

		if(pos.x > BOUNDS)
		{
			pos.x -= ((BOUNDS)*2);
		}
		transform.localPosition = pos;
	}
}
