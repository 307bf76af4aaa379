/*
 * Drives a tappable power-up that appears just left of the screen, drifts right along a sine wave
 * and pulses in scale. Start places it and spins the sun graphic. Update moves it, and once it
 * passes the right edge plus a buffer, reports it to PowerUpManager and destroys it. A tap reports
 * a pickup, then waits for a trail target event to spawn trail particles. END_GAME or GAME_OVER
 * destroys it outright.
 */
using UnityEngine;
using System;
using System.Collections;

public class FloatingPowerUp : MonoBehaviour
{
	public GameObject graphicSun;
	public GameObject graphicRing;
	public GameObject graphicCircle;

	public float movementSpeed = 2f;
	public float maxVerticalOffsetFactor = 0.4f;

	private const float _HORIZONTAL_BUFFER = 1f;

	private GameObject _icon;
	/// <summary>
	/// -1 means unset; Start then uses the randomly chosen height as the wave's centre line.
	/// </summary>
	public float baseY = -1;

	private PowerUp _powerUp;

	private Camera _camera;

	#region Properties

	public PowerUp powerUp{
		get{
			return _powerUp;
		}
		set{
			_powerUp = value;
		}
	}

	#endregion

	// Use this for initialization
	private void Start ()
	{
		_camera = Camera.main;
		
		// left edge of the screen, random height around the vertical center
		Vector3 worldPos = _camera.WorldToScreenPoint(transform.position);
		worldPos.x = _camera.pixelRect.x;
		
		// Spreads height evenly around the centre: with factor 0.4 and a 1000 px tall view,
		// Random.value 0 gives +200 px and 1 gives -200 px.
		float yOffset = 0.5f * _camera.pixelRect.height * (maxVerticalOffsetFactor - UnityEngine.Random.value * 2f * maxVerticalOffsetFactor);
		worldPos.y = _camera.pixelRect.y + 0.5f * _camera.pixelRect.height + yOffset;
		
		Vector3 newPosition = _camera.ScreenToWorldPoint(worldPos);
		// One world unit left of the edge so it enters from off screen.
		newPosition.x = newPosition.x - 1;
		
		// set y before moving out of screen
		if (baseY == -1f)
		{
			baseY = newPosition.y;
		}
		
		// Same wave formula as Update, so the first frame does not jump.
		newPosition.y = baseY + Mathf.Sin(newPosition.x);
		
		gameObject.transform.localPosition = newPosition;
		
		gameObject.name = "floatingPowerUpButton";
		
		Hashtable sunRotationArgs = new Hashtable();
		sunRotationArgs.Add("amount", new Vector3(0f, 0f, 1f));
		sunRotationArgs.Add("time", 4);
		sunRotationArgs.Add("easetype", "linear");
		sunRotationArgs.Add("looptype", "loop");
		
		// iTween treats amount as fractions of a full turn: one rotation about z every 4 seconds,
		// looping.
		iTween.RotateBy(graphicSun, sunRotationArgs);
		
		if (Singleton<VarManager>.Instance.GetVar<bool>("PowerupsVisible"))
		{
			// The icon is looked up by power-up id plus _IN_GAME and is only created when
			// PowerupsVisible is set.
			_icon = Singleton<ResourceManager>.Instance.InstantiateByName(powerUp.id + "_IN_GAME", transform.position, gameObject);
		}
		
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_GAME, _HandleEndGame);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.GAME_OVER, _HandleEndGame);
	}
	
	private void OnDestroy()
	{
		if (Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_GAME, _HandleEndGame);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.GAME_OVER, _HandleEndGame);
			// Also drops the trail listener OnTap may have added, in case the target event never
			// arrived.
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.POWERUP_TRAIL_TARGET_CREATED, _HandlePowerupTrailTargetCreated);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 currentPosition = gameObject.transform.position;
		currentPosition.x += movementSpeed * Time.deltaTime;
		currentPosition.y = baseY + Mathf.Sin(currentPosition.x);
		
		gameObject.transform.localPosition = currentPosition;
		
		Vector3 rightEdgeOfScreenWorldSpace = _camera.ScreenToWorldPoint(new Vector3(_camera.pixelRect.width + _camera.pixelRect.x, 0, 0));
		// Threshold is the right screen edge in world x plus a one-unit buffer, so the object is
		// fully out of view before removal.
		float moveThreshold = rightEdgeOfScreenWorldSpace.x + _HORIZONTAL_BUFFER;
		
		// check if we fall off screen
		if (currentPosition.x > moveThreshold)
		{
			Singleton<PowerUpManager>.Instance.HandleFloatingPowerOutOfScreen(powerUp);
			Destroy(gameObject); // BYE
			return;
		}
		
		// Each axis wobbles only while its slow sine is positive; fast sine times that envelope
		// times 0.15 keeps scale between 0.85 and 1.15, e.g. envelope 1 and sin(15x) = 1 give
		// 1.15.
		float pulseScaleX = Mathf.Sin(currentPosition.x * 1.1f);
		float pulseScaleY = Mathf.Sin(currentPosition.x / 1.1f);
		
		float scaleX = 1f;
		float scaleY = 1f;
		
		if(pulseScaleX > 0){
			scaleX = 1 + (Mathf.Sin(currentPosition.x * 15) * pulseScaleX * 0.15f);
		}
		if(pulseScaleY > 0){	
			scaleY = 1 + (Mathf.Sin(currentPosition.x * 12) * pulseScaleY * 0.15f); 
		}
		
		graphicCircle.transform.localScale = new Vector3(scaleX, scaleY, 1);
		
		if (_icon != null)
		{
			_icon.transform.localScale = new Vector3(scaleX, scaleY, 1);
		}
	}
	
	private void OnTap(TapGesture gesture)
	{
		// Subscribes before reporting the pickup so a target event dispatched during that call is
		// not missed.
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.POWERUP_TRAIL_TARGET_CREATED, _HandlePowerupTrailTargetCreated);
		
		Singleton<PowerUpManager>.Instance.HandleFloatingPowerUpPickup(powerUp, transform.position);

		Singleton<ResourceManager>.Instance.InstantiateByName("UNDO_PARTICLE", gameObject.transform.position, null);
		
		Destroy(gameObject);
	}

	private void _HandlePowerupTrailTargetCreated(BaseEvent e)
	{
		// Unsubscribes first so one tap spawns one burst.
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.POWERUP_TRAIL_TARGET_CREATED, _HandlePowerupTrailTargetCreated);
		
		// Event data must be the button GameObject the trail particles fly toward.
		GameObject targetPowerupButton = (GameObject) e.data;
		
		for (int i = 0; i < 3; i++)
		{
			GameObject particle = Singleton<ResourceManager>.Instance.InstantiateByName("POWERUP_TRAIL_PARTICLE", transform.position, null);
			PowerupTrailParticle powerupTrailParticle = particle.GetComponent<PowerupTrailParticle>();
			powerupTrailParticle.targetButton = targetPowerupButton;
		}
	}

	private void _CompleteShakeScale()
	{
		graphicCircle.transform.localScale = new Vector3(1, 1, 1);
	}
	
	// Handle game ending.
	private void _HandleEndGame(BaseEvent evt)
	{
		Destroy(gameObject);
	}	
}
