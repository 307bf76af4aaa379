/*
 * Pushes loose bricks sideways with a pulsing wind: each physics step casts rays from left to
 * right across a 20-unit band below the current height, and pushes the first brick each ray hits.
 * Strength comes from the WindForce variable, which is read again on every WindForce event.
 */
using UnityEngine;

public class WindController : MonoBehaviour
{
	private static float WIND_AREA_HEIGHT = 20f;
	private static float WIND_VARIANCE = 1.5f;
	private static float _FASE_DURATION = 7f;

	private float _windFase;
	private static int _RAYS_PER_UNIT = 2;
	private float _time;
	private float _baseWindForce;
	private float _force;
	private float _forceVariance;
	private int _physicsLayerMask;
	private Vector3 _forcePerHit;

	public float windfase
	{
		get
		{
			return _windFase;
		}
	}

	private void Start ()
	{
		_windFase = 0f;
		_time = 0f;
		_forcePerHit = new Vector3(0f, 0f, 0f);
		_physicsLayerMask = 1 << LayerMask.NameToLayer ("Physical");
		// With the constants as set this is 0.75, the most the wind dips below _force.
		_forceVariance = WIND_VARIANCE / _RAYS_PER_UNIT;
		Singleton<EventManager>.Instance.AddEventListener("WindForce", _HandleWindUpdated);
		_HandleWindUpdated (null);
	}

	private void OnDestroy ()
	{
		if (Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener("WindForce", _HandleWindUpdated);
		}
	}

	private void FixedUpdate ()
	{
		if (Singleton<VarManager>.Instance.GetVar<bool>("PHYSICS_PAUSED"))
		{
			return;
		}

		if (Singleton<StateManager>.Instance.state != "INTRO" &&
			Singleton<StateManager>.Instance.state != "GAME")
		{
			return;
		}

		//Apply Wind in a few ray cast and distribute along them linearly
		_time += Time.deltaTime;
		// Maps a sine with a 7-second period into 0..1. At _time 0 the phase is 0.5 and it peaks
		// at 1.75 s. Time stops while physics is paused or the state is outside INTRO and GAME.
		_windFase = (Mathf.Sin(_time * Mathf.PI * 2 / _FASE_DURATION) + 1) / 2;

		RaycastHit raycastHit;
		Brick hitBrick;
		float height = Singleton<VarManager>.Instance.GetVar<float>("Height");
		float maxRayY = height * _RAYS_PER_UNIT;
		float minRayY = (height- WIND_AREA_HEIGHT) * _RAYS_PER_UNIT;
		// Example: WindForce 4 gives _force 2, so each hit pushes between 1.25 and 2 along x.
		_forcePerHit.x = _force - _forceVariance + _forceVariance * _windFase;
		// i steps by 1 and is divided back by 2, so rays sit every half unit. With height 30 they
		// run from y 30 down to 10.5, which is 40 rays.
		for (float i = maxRayY; i > minRayY; i--)
		{
			// Raycast reports only the nearest collider, so a brick behind another collider on the
			// same ray gets nothing from that ray.
			if (Physics.Raycast(new Vector3(-10f, i / _RAYS_PER_UNIT, 5f), Vector3.right, out raycastHit, 20f, _physicsLayerMask))
			{
				hitBrick = ZentaVel.FindComponentInParent<Brick>(raycastHit.collider.gameObject, false);
				if (hitBrick != null && !hitBrick.frozen && hitBrick.collided)
				{
					hitBrick.gameObject.rigidbody.AddForceAtPosition(_forcePerHit, raycastHit.point);
				}
			}
		}
	}

	private void _HandleWindUpdated (BaseEvent evt)
	{
		_baseWindForce = Singleton<VarManager>.Instance.GetVar<float>("WindForce");
		// The force is split per ray, so a brick about one unit tall, met by about two rays, gets
		// roughly the full WindForce.
		_force = _baseWindForce / _RAYS_PER_UNIT;
	}
}
