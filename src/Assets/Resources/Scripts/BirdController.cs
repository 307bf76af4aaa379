/*
 * Drives one bird obstacle that moves right by a fixed step each physics tick and bobs vertically,
 * switching between a strong and a weak upward force whenever its vertical speed passes plus or
 * minus 5. It listens for power-up, game-over and end-game events from Start until it is
 * destroyed. A tap makes it squawk for 0.7 seconds, and a level-3 power-up in high quality zaps it
 * with lightning that holds it in place for 0.5 seconds. The collider's enabled flag serves as its
 * alive flag: a brick hit turns it off, raises OnHit, dispatches OBSTACLE_HIT and destroys the
 * bird through InitDestroy and DestroyObstacle, which raises OnDestroyed.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class BirdController : ObstacleCollider
{
    /// <summary>
    /// Signature shared by OnHit and OnDestroyed; each passes the bird that raised it.
    /// </summary>
    public delegate void BirdEventHandler(BirdController bird);
    public event BirdEventHandler OnHit;
    public event BirdEventHandler OnDestroyed;
    

    /// <summary>
    /// A bird whose x passes this value is removed with no hit particle and no OnHit.
    /// </summary>
    const float MAX_X_POSITION = 10f;

    /// <summary>
    /// Vertical speed in either direction at which the bird flips between its ascending and
    /// descending phases.
    /// </summary>
    const float _MAX_VERTICAL_SPEED = 5.0F;


    /// <summary>
    /// Added to x on each FixedUpdate, and also scales the tilt angle.
    /// </summary>
    float SPEED = 0.04f;

    /// <summary>
    /// True in the phase that pushes up with force 25, false in the phase that pushes with 10.
    /// </summary>
    bool ascending = true;

	
	GameObject _sweatDrops;

    /// <summary>
    /// True during the lightning window; it blocks taps, horizontal movement and vertical forces.
    /// </summary>
    bool electrocuted = false;


    /// <summary>
    /// True for 0.7 seconds after a tap, so overlapping taps are ignored.
    /// </summary>
    bool squawking = false;
    private tk2dSpriteAnimator _spriteAnimator;

    void Start () {
		
		_sweatDrops = ZentaVel.FindChildByName(gameObject, "SweatDrops");
		_spriteAnimator = GetComponentInChildren<tk2dSpriteAnimator>();

        Singleton<EventManager>.Instance.AddEventListener(GameEvent.POWERUP_USED, _handlePerkUsed);
        Singleton<EventManager>.Instance.AddEventListener(GameEvent.GAME_OVER, _HandelGameEnd);
        Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_GAME, _HandelGameEnd);
    }

    /// <summary>
    /// The event data is the perk name. MiniBase destroys the bird at once; any other perk whose
    /// stored level is 3 schedules lightning 0.3 seconds later, but only in high quality.
    /// </summary>
    void _handlePerkUsed(BaseEvent evt)
	{
		string usedPerk = (string)evt.data;
		if( usedPerk == "UpgradableMiniBase" )
		{
			// Turning the collider off first makes HandleCollision and FixedUpdate ignore the bird
			// from here on.
			collider.enabled = false;
			InitDestroy();
		}
		else
		{
			int perkLevel = Singleton<VarManager>.Instance.GetVar<int>(usedPerk);
			if( perkLevel == 3 && Singleton<VarManager>.Instance.GetVar<bool>("HIGH_QUALITY") )
				Invoke("_CreateLightning", 0.3F);
		}
        
    }

    /// <summary>
    /// Returning early while squawking or electrocuted stops the 0.7-second timer from stacking and
    /// keeps a squawk out of the lightning clip.
    /// </summary>
    void OnTap(TapGesture gesture)
    {
        if (squawking || electrocuted)
            return;

        squawking = true;

        // Spawns the tap particle at the bird's position with no parent.
        GameObject inst = Singleton<ResourceManager>.Instance.InstantiateByName("BIRD_TAP_PARTICLE", transform.position, null);		

        Invoke("_StopSquawking", 0.7f);


        _SetFlyingAnimation();
    }

    void _StopSquawking()
    {
        squawking = false;
        _SetFlyingAnimation();
    }

    GameObject lightning = null;

    const float _LIGHTNING_DURATION = 0.5F;
    /// <summary>
    /// Places a 10-segment bolt from the bird's position to 20 units above it, marks the bird
    /// electrocuted and schedules _EndElectrocution after 0.5 seconds.
    /// </summary>
    void _CreateLightning()
    {		
		lightning = Singleton<ResourceManager>.Instance.InstantiateByName(	"LIGHTNING", new Vector3(0,0,1.0F), gameObject);
		
		Lightning l = lightning.GetComponent<Lightning>();

		l.segments = 10;
		l.startWidth = 0.2f;
		l.endWidth = 0.8f;
		l.range = 0.6f;

		l.start = gameObject.transform.position;
		
		Vector3 endPos = gameObject.transform.position;
		endPos.y += 20f;
		l.end = endPos;

		electrocuted = true;
		_spriteAnimator.Play("BirdoeElectrocuted");
		Invoke("_EndElectrocution", _LIGHTNING_DURATION);
	}

    /// <summary>
    /// Clears the freeze, removes the bolt and switches back to the flying clip for the current
    /// phase.
    /// </summary>
    void _EndElectrocution()
    {
        electrocuted = false;
        if(lightning!=null)
            Destroy(lightning);
        _SetFlyingAnimation();
    }

    /// <summary>
    /// Picks one of four clips from squawking and ascending. Every time a squawk clip is chosen,
    /// including a phase switch in mid-squawk, BIRD_SQUAWK is dispatched again.
    /// </summary>
    void _SetFlyingAnimation()
    {
        if (!squawking)
        {
            if (ascending)
                _spriteAnimator.Play("BirdoeAscend");
            else
                _spriteAnimator.Play("Birdoe");
        }
        else
        {
            if (ascending)
                _spriteAnimator.Play("BirdoeSquawkAscend");
            else
                _spriteAnimator.Play("BirdoeSquawk");

            Singleton<EventManager>.Instance.DispatchEvent(new EnemyEvent(EnemyEvent.BIRD_SQUAWK));
        }
    }

    /// <summary>
    /// Destroys the bolt as well, since the bird can be destroyed before _EndElectrocution runs.
    /// </summary>
    void OnDestroy()
    {
        _RemoveEventListeners();

        if (Singleton<EventManager>.exists) {
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.POWERUP_USED, _handlePerkUsed);
        }

        if(lightning!=null)
            Destroy(lightning);

    }
	
	void FixedUpdate()
	{
		// Once the collider is off, the bird is being destroyed and stops moving.
		if(collider.enabled == true)
		{
			Vector3 pos = transform.position;

			if (!electrocuted)
			{
				pos.x += this.SPEED;
			}
       

			Rigidbody r = gameObject.GetComponent<Rigidbody>();


       
			// Tilt in degrees is velocity.y × 0.04 × 50, which is velocity.y × 2; at the switching
			// speed of 5 this gives 10 degrees.
			gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, r.velocity.y * SPEED * 50));

			// Being kinematic while electrocuted stops gravity and forces from acting, so the bird
			// hangs in place.
			r.isKinematic = electrocuted;

			if (!electrocuted && r != null)
			{
				if (ascending)
				{
					// Pushes with force 25 until upward speed exceeds 5, then moves to the weaker
					// push of 10 until the speed drops below -5.
					r.AddForce(new Vector3(0, 25.0F, 0));

					if (r.velocity.y > _MAX_VERTICAL_SPEED)
					{
						ascending = false;
						_SetFlyingAnimation();
						// The clip plays at 10 fps while descending and at 30 fps while ascending,
						// and sweat drops show only while ascending.
						_spriteAnimator.ClipFps = 10;
						_sweatDrops.SetActive(false);
					}
				}
				else
				{
					r.AddForce(new Vector3(0, 10.0F, 0));

					if (r.velocity.y < -_MAX_VERTICAL_SPEED)
					{
						ascending = true;
						_SetFlyingAnimation();
						_spriteAnimator.ClipFps = 30;
						_sweatDrops.SetActive(true);
					}
				}
			}
		
			transform.position = pos;

			// DestroyObstacle is called directly here, so leaving the screen raises OnDestroyed
			// but skips the hit particle and BIRD_HIT.
			if (transform.position.x > MAX_X_POSITION)
			{
				DestroyObstacle();
			}
		}
	}

    void _RemoveEventListeners()
    {
        if (Singleton<EventManager>.exists) {
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.GAME_OVER, _HandelGameEnd);
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_GAME, _HandelGameEnd);
        }
    }

    void OnCollisionEnter(Collision collision)
    {		
        // Searches the hit object and its parents for a BrickCollider and passes that object on as
        // the brick.
        BrickCollider brickCollider = ZentaVel.FindComponentInParent<BrickCollider>(collision.collider.gameObject, true);

        this.HandleCollision(brickCollider.gameObject);
    }

    public void HandleCollision(GameObject brickObject)
    {
        // Because the collider is disabled on the first hit, a bird is only ever handled once.
        if (!collider.enabled)
            return;


        collider.enabled = false;

        if (OnHit != null)
            OnHit(this);

        Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.OBSTACLE_HIT, brickObject));

        InitDestroy();
    }

    /// <summary>
    /// The game ending destroys the bird with the hit effect.
    /// </summary>
    void _HandelGameEnd(BaseEvent evt)
    {
        InitDestroy();
        _RemoveEventListeners();
    }
	
	public void InitDestroy() {

        // The particle spawns only if ResourceManager exists and HIGH_QUALITY is set; BIRD_HIT is
        // dispatched either way.
        if (Singleton<ResourceManager>.exists && Singleton<VarManager>.Instance.GetVar<bool>("HIGH_QUALITY"))
			Singleton<ResourceManager>.Instance.InstantiateByName(	"BIRD_HIT_PARTICLE", transform.position, null);
        Singleton<EventManager>.Instance.DispatchEvent(new EnemyEvent(EnemyEvent.BIRD_HIT));
		
		DestroyObstacle();
	}

    void DestroyObstacle() {
        // OnDestroyed is raised before Destroy, while the object is still valid for its
        // subscribers.
        if (OnDestroyed != null)
            OnDestroyed(this);

        Destroy(gameObject);
    }
}
