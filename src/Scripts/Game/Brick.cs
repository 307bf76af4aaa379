/*
 * Drives one falling brick from player control to a physical body in the tower. _Init sets up the
 * rigidbody and collision controller and registers four state controllers, starting in NORMAL.
 * While under control, each _UpdateController step moves the brick down at a speed that decays
 * toward the drop speed. The first brick collision hands the event to the active state controller
 * and releases control; the next step then calls MakePhysical, which enables gravity. Rigidbody
 * kinematics are recomputed from the control, physical, frozen, paused and STABILIZE flags
 * whenever one of them changes. Placement, coin rewards, flashes and move tweens are reported
 * through events and VarManager values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
public class Brick : StateMachineFlowController 
{
	public delegate void BrickEventHandler(Brick brick);
	public event BrickEventHandler MoveCompleted;
	public event BrickEventHandler StateControllerEnableCompleted;

	
	/// <summary>
	/// Used as a per-second decay rate for the downward speed in _UpdateController, not as a speed.
	/// </summary>
	private const int _MIN_DRAG_DOWN_SPEED = 5;
	/// <summary>
	/// Upper bound on _speed that MoveDown enforces.
	/// </summary>
	private const int _MAX_DRAG_DOWN_SPEED = 30;
	private const int _MAX_DRAG_DOWN_VELOCITY = 5;
	
	protected BrickCollisionController _collisionController;
 
	public int brickNr;
	
	[HideInInspector]
	public bool allowMoveDown = true;
	[HideInInspector]
	public bool collided;
	private bool _placed;
	private bool _hasLabel;	
	[HideInInspector]
	public float shrink = 0.1f;
	[HideInInspector]
	public bool floating;
	[HideInInspector]
	public bool controllableWhileFloating;
	
	public bool isEventBrick;
	
	public BrickType type;
	
	protected bool underControl;
	protected bool _moveDown;
	protected bool _physical;
	protected bool _frozen;
	protected bool _physicsPaused;
	protected bool _tiny;
	protected bool _large;
	protected bool _fallenOutOffSceen;
	
	private bool _movingToPostion;
	
	/// <summary>
	/// Time.time at which a delayed freeze fires; -1 means none is pending.
	/// </summary>
	protected float _freezeDelayEndTime = -1;
	
	protected bool _prevOnScreen = true;
	protected bool _onScreen = true;
	
	private float _speed;
	private float _speedWhenPlaced;
	/// <summary>
	/// float.MinValue marks that no height has been measured yet.
	/// </summary>
	private float _realHeight = float.MinValue;
	
	private GameObject whiteLayer;
	private GameObject shine;
	private GameObject _coin;
	
	
	
	
	void Start () 
	{
		whiteLayer = ZentaVel.FindChildByName(gameObject, "White");
		if(whiteLayer != null)
		{
			whiteLayer.SetActive(false);
		}
	}
 
	 
	protected override void _Init() 
	{
		base._Init();
		
		shine = ZentaVel.FindChildByName(gameObject, "Shine");
		if(shine != null)
		{
			shine.SetActive(false);
		}
		
		_CreateCollisionController();
		_collisionController.BrickCollisionEnter += _HandleBrickCollisionEnter;
		_collisionController.BrickCollisionExit += _HandleBrickCollisionExit;
		
		rigidbody.drag = SettingsManager.Instance.brickDrag;
		rigidbody.angularDrag = SettingsManager.Instance.brickAngularDrag;
		rigidbody.interpolation = SettingsManager.Instance.brickInterpolation;
		rigidbody.collisionDetectionMode = SettingsManager.Instance.brickCollisionDetectionMode;
		// Gravity stays off until the brick becomes physical.
		rigidbody.useGravity = false;
		
		_SetMass();
		
		AddStateController("NORMAL", gameObject.AddComponent<NormalBrickStateController>());
		
		// Golden and ice controllers both get the shine object, which is hidden above.
		GoldenBrickStateController goldenBrickStateController = (GoldenBrickStateController)gameObject.AddComponent(typeof(GoldenBrickStateController));
		goldenBrickStateController.shine = shine;
		AddStateController("GOLDEN", goldenBrickStateController);
		
		IceBrickStateController iceBrickStateController = (IceBrickStateController)gameObject.AddComponent(typeof(IceBrickStateController));
		iceBrickStateController.shine = shine;
		AddStateController("ICE", iceBrickStateController);
		
		AddStateController("STABILIZE", gameObject.AddComponent<StabilizeBrickStateController>());

		stateMachine.state = "NORMAL";
	}
	
	
	protected virtual void _CreateCollisionController() 
	{
		_collisionController = gameObject.AddComponent<BrickCollisionController>();
		// The contact listener is attached only if high quality is on when the controller is
		// created.
		if(VarManager.Instance.GetVar<bool>("HIGH_QUALITY"))
		{
			_collisionController.CollisionContact += _HandleCollisionContact;
		}
		
		// Example: a collider size of 0.9 gives a shrink of 0.1.
		shrink = 1f - SettingsManager.Instance.colliderSize;
		_collisionController.shrink = shrink;
	}
	
	
	protected override void _Cleanup()
	{
		base._Cleanup();
		
		if(_collisionController != null)
		{
			_collisionController.BrickCollisionEnter -= _HandleBrickCollisionEnter;
			_collisionController.BrickCollisionExit -= _HandleBrickCollisionExit;
			_collisionController.CollisionContact -= _HandleCollisionContact;
			Destroy(_collisionController);
			_collisionController = null;
		}
	}
	
	
	protected override void AddStateController(string state, StateController stateController)
	{
		base.AddStateController(state, stateController);

		((BrickStateController)stateController).StateEnableCompleted += _HandleStateControllerEnableCompleted;
	}
	
	
	private BrickStateController _brickStateController
	{
		get 
		{ 
			return _stateController as BrickStateController; 
		}
	}
	
	
	public BrickCollisionController collisionController
	{
		get 
		{ 
			return _collisionController; 
		}
	}
	
	
	public string state
	{
		get
		{
			return stateMachine.state;
		}
	}
	
	
	public BrickStateData stateData
	{
		get
		{
			return stateMachine.stateData as BrickStateData;
		}
	}
	
	
	public void ChangeState(string state, BrickStateData data = null)
	{
		stateMachine.ChangeState(state, data);
	}
	
	
	private void _HandleStateControllerEnableCompleted()
	{
		if(StateControllerEnableCompleted != null)
		{
			StateControllerEnableCompleted(this);
		}
	}
	
	
	protected override void _UpdateController()
	{
		float deltaTime = Time.deltaTime;
		// Measured before the frozen check, so the height keeps updating for frozen bricks.
		_CalculateRealHeight();
		
		if(_frozen)
		{
			return;
		}
		
		// Fires once, because _HandleFreezeWithDelay resets the time to -1.
		if (_freezeDelayEndTime > 0 && Time.time > _freezeDelayEndTime)
		{	
			_HandleFreezeWithDelay();
		}
		
		// Set on the first brick collision; the brick turns physical on the next step after that
		// collision.
		if(collided && !_physical)
		{
			MakePhysical();
		}
		
		_UpdateOnScreen();
		
		// A floating brick that can be controlled only moves down while the move-down input is
		// held.
		if (!underControl || (floating && !controllableWhileFloating) || (floating && controllableWhileFloating && !_moveDown)) 
		{
			return;
		}
		
		float varDrop = VarManager.Instance.GetVar<float>("BrickDropSpeed") + VarManager.Instance.GetVar<float>("DropSpeedSpeedUp");
		
		if (allowMoveDown) 
		{
			if(!_moveDown) 
			{
				// With a rate of 5 and deltaTime 0.02, the factor is 0.9, so a speed of 30 drops
				// to 27. Once it falls below 110% of the drop speed it snaps to the drop speed;
				// for example, with varDrop 2 the snap happens under 2.2.
				_speed *= 1f - _MIN_DRAG_DOWN_SPEED * deltaTime;
				if(_speed < varDrop * 1.1f) 
				{
					_speed = varDrop;
				}
			}
			// Moves by the vector the collision controller returns for the requested downward
			// step, scaled by the brick scale.
			gameObject.transform.position += _collisionController.GetMoveAndHit(new Vector3(0f, -1 * deltaTime * _speed * SettingsManager.Instance.brickScale, 0f));
		}
	}
	
	
	public void MoveDown(float velocity)
	{
		if (floating) 
		{
			return;
		}
		
		
		// Example: velocity 5 with deltaTime 0.02 adds 1 to the speed.
		_speed += velocity * 10 * Time.deltaTime; 		// * 10 to make it more responsive 

		if(_speed > _MAX_DRAG_DOWN_SPEED) 
		{
			_speed = _MAX_DRAG_DOWN_SPEED;
		}
	}
	
	
	private void LateUpdate()
	{
		// Also called from _UpdateController, so _prevOnScreen always compares against the most
		// recent check.
		_UpdateOnScreen();
	}
	
	
	private void _UpdateOnScreen()
	{
		_prevOnScreen = _onScreen;
		
		float topY = GetRealHeight();
		float cameraY = VarManager.Instance.GetVar<float>("CameraHeight");
		
		// On screen means the brick's top is at or above the camera height value.
		_onScreen = topY >= cameraY;
		
		// Set only on an on-screen to off-screen transition while falling, and never cleared here.
		if(!_fallenOutOffSceen && _prevOnScreen && !_onScreen && IsFalling())
		{
			_fallenOutOffSceen = true;
		}
	}
	
	
	public bool IsFalling()
	{
		if(_physical && !_physicsPaused && !isPartOfTower)
		{
			return true;
		}
		
		return false;
	}
 
 
	public void SetUnderControl() 
	{
		underControl = true;
		collided = false;
		_physical = false;
		// Under control forces a non-kinematic body; the colliders are then rebuilt and shrunk by
		// 2*shrink.
		_UpdateKinematic();
		
		rigidbody.mass = SettingsManager.Instance.currentBrickMass;
		
		_collisionController.CreateColliders();
		_SetToSmallSize();
	}
 
 
	public void PlaceInWorld(bool showFreezeSprite = true) 
	{
		underControl = false;
		collided = true;
		_physical = true;
		_UpdateKinematic();

		rigidbody.useGravity = true;
		
		
		//SET FROZEN AFTER _UpdateKinematic()! OTHERWISE BRICK DOES NOT MOVE TO CAMERA BELOW!
		Freeze(showFreezeSprite, true);
	}
	
	public void Freeze(bool showFreezeSprite = true, bool updateFrozenState = true)
	{
		
		if(updateFrozenState)
		{
			// When updateFrozenState is false, the call only refreshes kinematics and shows the
			// effect, without freezing.
			_frozen = true;
		}
		
		_UpdateKinematic();
		
		if(showFreezeSprite)
		{
			_ShowFlash();
		
			tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
			
			// The freeze clip is optional; animators without it are left as they are.
			if( animator != null && animator.GetClipByName("freeze") != null)
			{
				animator.Play("freeze");
			}
		}
	}
	
	public void freezeWithDelay(float delay)
	{
		_freezeDelayEndTime = Time.time + delay;
	}
	
	private void _HandleFreezeWithDelay()
	{
		_freezeDelayEndTime = -1;
		Freeze();
	}
	
	public void AddCoins(int coinObjectsAmount)
	{
		// The doubled count feeds both BrickWorth and the number of coins spawned.
		if(VarManager.Instance.HasVar("WA_IAP_COIN_DOUBLER") && VarManager.Instance.GetVar<bool>("WA_IAP_COIN_DOUBLER"))
		{
			coinObjectsAmount *= 2;
		}
		
		VarManager.Instance.SetVar("BrickWorth", coinObjectsAmount * SettingsManager.Instance.coinsPerBrick);
		
		
		float delay = 0.3f;
		float delayStep = 0.3f;
		// The first coin appears after 0.3s. For 4 coins the step is 0.22, giving 0.3, 0.52, 0.74
		// and 0.96s; 10 or more coins use 0.14.
		if(coinObjectsAmount >= 10)
		{
			delayStep = 0.14f;
		}
		else if(coinObjectsAmount >= 4)
		{
			delayStep = 0.22f;
		}
		
		for(int i=0; i < coinObjectsAmount; i++) 
		{
			StartCoroutine(_AddCoin(delay));
			delay += delayStep;
		}
	}
	
	/// <summary>
	/// Waits, spawns a coin slightly in front of the brick with random horizontal jitter, tweens it
	/// up 2 units over 0.5s and calls removeCoin on it, then dispatches COIN and adds coinsPerBrick
	/// to both earned counters.
	/// </summary>
	private System.Collections.IEnumerator _AddCoin(float delay) 
	{
		yield return new WaitForSeconds(delay);
		Vector3 pos = transform.position;
		pos.z -= 2;
		pos.x += UnityEngine.Random.Range(-0.5f, 0.5f);
		
		GameObject coin = ResourceManager.Instance.InstantiateByName("COIN", pos);
		
		var ht = new Hashtable();
		ht.Add("time", 0.5f);
		ht.Add("y", 2);
		ht.Add("oncomplete", "removeCoin");
		ht.Add("oncompletetarget", coin);
		iTween.MoveAdd(coin, ht);
		
		EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.COIN));
		VarManager.Instance.AddToVar("CoinsEarned", SettingsManager.Instance.coinsPerBrick);
		VarManager.Instance.AddToVar("CoinsEarnedInCheckpoins", SettingsManager.Instance.coinsPerBrick);
	}
 
 
	private void _HandleBrickCollisionExit(BrickCollider brickCollider) 
	{
	}
	
	
	private void _HandleBrickCollisionEnter(BrickCollider brickCollider) 
	{
		// Collisions are ignored while a MoveToPostion tween is running.
		if(_movingToPostion) 
		{
			return;
		}
		
		// A brick counts as placed when it touches a platform or a brick that is already placed or
		// frozen. This check runs even after the first collision, so a brick can become placed
		// later.
		if(!placed)
		{
			if(brickCollider is PlatformCollider) 
			{
				placed = true;
			}
			
			if(!placed)
			{
				Brick brick = brickCollider.gameObject.GetComponent<Brick>();
				if(brick != null) 
				{
					if(brick.placed || brick.frozen) 
					{
						placed = true;
					}
				}
			}
		}
		
		// Only the first collision reaches the state controller.
		if(collided) 
		{
			return;
		}

		_brickStateController.HandleCollision(brickCollider);
		
		underControl = false;
		collided = true;
	}
	
	
	public void ForcePlaceBrick()
	{
		placed = true;
		// Same effect as a first collision, but with no collider passed to the state controller.
		_brickStateController.HandleCollision(null);
		underControl = false;
		collided = true;
	}
	
	
	public void PlaceAsTutorialBrick()
	{
		collided = true;
		underControl = false;
		_physical = true;
		// Writes the field directly, skipping the placed setter's side effects, and dispatches
		// BRICK_PLACED itself.
		_placed = true;
		
		EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.BRICK_PLACED, this));
		
		rigidbody.useGravity = true;
		_UpdateKinematic();
	}
	
	
	public void MakePhysical()
	{
		_collisionController.DestroyColliders();
		// The contact listener stays attached for another 0.1s, so contacts from the settling
		// brick can still spawn poofs.
		Invoke ("_RemoveContactListener", 0.1f);
		
		_physical = true;
		// Passes +2*shrink, the opposite of the -2*shrink applied in SetUnderControl.
		_SetToNormalSize();
		rigidbody.useGravity = true;
		_UpdateKinematic();
		_brickStateController.MakePhysical();
	}
	
	private void _RemoveContactListener()
	{
		_collisionController.CollisionContact -= _HandleCollisionContact;
	}
	
	
	protected virtual void _UpdateKinematic() 
	{
		if(rigidbody == null)
		{
			return;
		}
		if(underControl)
		{
			rigidbody.isKinematic = false;
		}
		else 
		{
			// Any one of not physical, frozen, STABILIZE or physics paused keeps the body
			// kinematic.
			rigidbody.isKinematic = !_physical || _frozen || state == "STABILIZE" || _physicsPaused;
		}
	}
	
	
	private void _SetToSmallSize() 
	{
		_collisionController.SetColliderSize(-2 * shrink, -2 * shrink);
	}
	
	
	private void _SetToNormalSize() 
	{
		_collisionController.SetColliderSize(2 * shrink, 2 * shrink);
	}
	
	
	private void _SetMass()
	{
		rigidbody.mass = SettingsManager.Instance.brickMass;
	}
 
	
	public void rotateLeft() 
	{
		if(GameManager.Instance.paused) 
		{
			return;
		}
		
		// A RotationAllowed value of 0 blocks rotation, as does floating without control.
		if(VarManager.Instance.GetVar<int>("RotationAllowed") == 0 || (floating && !controllableWhileFloating)) 
		{
			return;
		}
		
		// ROTATE is sent before the turn, and BRICK_MOVED after the position has been clamped.
		EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.ROTATE));
		
		gameObject.transform.Rotate(_collisionController.GetRotationAndHitLeft(90f));
		_CapXPosition();
		
		EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.BRICK_MOVED, this));
	}
 
 
	public void rotateRight() 
	{
		if(GameManager.Instance.paused) 
		{
			return;
		}
		
		if(VarManager.Instance.GetVar<int>("RotationAllowed") == 0 || (floating && !controllableWhileFloating)) 
		{
			return;
		}
		
		EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.ROTATE));
		
		gameObject.transform.Rotate(_collisionController.GetRotationAndHitRight(-90f));
		_CapXPosition();
		
		EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.BRICK_MOVED, this));
	}
	
	
	public void moveHorizontally(float h) 
	{
		if(GameManager.Instance.paused) 
		{
			return;
		}
		if(VarManager.Instance.GetVar<int>("MoveHorizontallyAllowed") == 0 || (floating && !controllableWhileFloating)) 
		{
			return;
		}
		
		float x = h * SettingsManager.Instance.brickScale; 
		
		// Nudge overlap is set to zero while physics is paused or the brick is stabilizing.
		bool nonZeroOverlap = !(_physicsPaused || state == "STABILIZE");
		
		gameObject.transform.position += _collisionController.GetMoveAndHit(new Vector3(x, 0f, 0f), nonZeroOverlap ? SettingsManager.Instance.nudgeOverlap : 0.0f);
		
		_CapXPosition();
		
		EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.BRICK_MOVED, this));
	}
 
 
	public void setMoveDown(bool v) 
	{
		if(v) 
		{
			// A disallowed request returns before _moveDown changes.
			if(VarManager.Instance.GetVar<int>("MoveDownAllowed") == 0 || (floating && !controllableWhileFloating)) 
			{
				return;
			}

			// STARTED is sent only on the change to held; STOPPED is sent on every release call.
			if(!_moveDown) 
			{
				EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.MOVE_DOWN_STARTED));
			}
		}
		else 
		{
			EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.MOVE_DOWN_STOPPED));
		}
	
		_moveDown = v;
	}
	
	public bool moveDown
	{
		get
		{
			return _moveDown;
		}
	}
	
	
	public void Move(Vector3 targetPos) 
	{
		RaycastHit hit = new RaycastHit();
		Vector3 move = targetPos - transform.position;
		// Only horizontal movement is used; the sweep shortens the move so the brick stops shrink
		// short of the first hit.
		move.y = 0;
		if(gameObject.rigidbody.SweepTest(move.normalized, out hit, move.magnitude + shrink)) 
		{
			move = move.normalized * (hit.distance - shrink);
		}

		gameObject.transform.position += move;
	}
	
	
	private void _CapXPosition() 
	{
		Vector3 position = gameObject.transform.position;
		// Example: with a limit of 5, x = 6.2 becomes 5 and x = -7 becomes -5.
		if(position.x < - SettingsManager.Instance.maxBrickPosition) 
		{
			position.x = - SettingsManager.Instance.maxBrickPosition;
		}
		else if(position.x > SettingsManager.Instance.maxBrickPosition) 
		{
			position.x = SettingsManager.Instance.maxBrickPosition;
		}
		gameObject.transform.position = position;
	}
	
	
	private void _CalculateRealHeight()
	{
		// Kinematic bricks keep their last measured height.
		if(!rigidbody.isKinematic)
		{
			_realHeight = _collisionController.GetRealHeight();
		}
	}
	
	
	public float GetRealHeight() 
	{
		// Stays float.MinValue if the body has been kinematic since spawn.
		if(_realHeight == float.MinValue)
		{
			_CalculateRealHeight();
		}
		
		return _realHeight;
	}
	
	public float GetRealBottom()
	{
		return _collisionController.GetRealBottom();
	}
	
	public float GetRealWidth()
	{
		return _collisionController.GetRealWidth();
	}
	
	public float GetRealLeft()
	{
		return _collisionController.GetRealLeft();
	}
	
	public float GetRealRight()
	{
		return _collisionController.GetRealRight();
	}	
	
	public bool frozen 
	{
		get 
		{
			return _frozen;
		}
	}
	
	public bool tiny
	{
		get 
		{
			return _tiny;
		}
		set 
		{
			_tiny = value;
		}
	}
 
	public bool large
	{
		get 
		{
			return _large;
		}
		set
		{
			_large = value;
		}
	}
 
	public bool physicsPaused {
		get 
		{
			return _physicsPaused;
		}
		set 
		{
			_physicsPaused = value;
			// Changing the flag immediately recomputes kinematics.
			_UpdateKinematic();
		}
	} 

	public bool hasLabel
	{
		get
		{
			return _hasLabel;
		}
		set
		{
			_hasLabel = value;
		}
	}
	
	[HideInInspector]
	public bool placed 
	{
		get 
		{
			return _placed;
		}
		set
		{
			bool previousPlaced = _placed;
			_placed = value;
			
			// Side effects run only on the change from not placed to placed. The setter records
			// the speed, dispatches BRICK_PLACED, copies the global physics pause and flashes.
			if(!previousPlaced && _placed) 
			{
				_speedWhenPlaced = _speed;
				
				EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.BRICK_PLACED, this));
				
				physicsPaused = VarManager.Instance.GetVar<bool>("PHYSICS_PAUSED");
				_ShowFlash();
			}
		}
	}
	
	public bool isPartOfTower
	{
		get 
		{
			// True if any of these holds: physics is paused, the brick is frozen, the collision
			// controller reports it, or it is physical and stabilizing.
			return _physicsPaused || frozen || _collisionController.isPartOfTower || (_physical && state == "STABILIZE");
		}
		set {}
	}
	
	public bool fallenOutOfScreen
	{
		get 
		{
			return _fallenOutOffSceen;
		}
		set {}
	}
	
	public void MoveToPostion(Vector3 targetPosition)
	{
		// Suppresses collision handling until the 1.5s tween, which ignores time scale, calls
		// _OnMoveCompleted.
		_movingToPostion = true;
		
		Hashtable ht = new Hashtable();
		ht.Add("time", 1.5f);
		ht.Add("easetype", "easeInOutQuart");
		ht.Add("position", targetPosition);
		ht.Add("ignoretimescale", true);
		ht.Add("oncomplete", "_OnMoveCompleted");
		ht.Add("oncompletetarget", gameObject);
		
		iTween.MoveTo(gameObject, ht);
	}
	
	private void _OnMoveCompleted()
	{
		_movingToPostion = false;
		
		if(MoveCompleted != null)
		{
			MoveCompleted(this);
		}
	}
	
	private void _ShowFlash()
	{
		if(whiteLayer != null && VarManager.Instance.GetVar<bool>("HIGH_QUALITY"))
		{
			// The white overlay fades from alpha 0.7 to 0 over 0.35s through _BrickFlashUpdate,
			// then _BrickFlashComplete hides it.
			float from = 0.7f;
			whiteLayer.SetActive(true);
			_BrickFlashUpdate(from);
			
			Hashtable ht = new Hashtable();
			ht.Add ("from", from);
			ht.Add ("to", 0f);
			ht.Add ("time", 0.35f);
			ht.Add ("onupdate", "_BrickFlashUpdate");
			ht.Add ("oncomplete", "_BrickFlashComplete");
			
			iTween.ValueTo(gameObject, ht);
		}
	}
	
	private void _BrickFlashUpdate(float val)
	{
		if(whiteLayer != null) 
		{
			whiteLayer.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, val);
		}
	}
	
	private void _BrickFlashComplete()
	{
		if(whiteLayer != null) 
		{
			whiteLayer.SetActive(false);
		}
	}
	
	private void _ShowBrickPlacedEffect()
	{
		foreach(Collider col in _collisionController.collidingObjects.Keys)
		{
			// Offsets by half the vector from the collider to the brick, away from the collider;
			// for example, a brick at y=2 and a collider at y=0 give y=3.
			Vector3 temp = transform.position + ((transform.position - col.transform.position) / 2);
			GameObject pof = ResourceManager.Instance.InstantiateByName("POOF", temp);
			pof.transform.localScale = pof.transform.localScale * 0.2f;
		}
	}
	
	private void _HandleCollisionContact(Vector3 pos)
	{
		if(!VarManager.Instance.GetVar<bool>("HIGH_QUALITY") || (StateManager.Instance.state != "GAME" && StateManager.Instance.state != "INTRO"))
		{
			return;
		}
		
		
		// Only contacts within 0.2 of the brick's bottom spawn an effect. Random.Range(1,4) picks
		// suffix 1, 2 or 3.
		if(pos.y < GetRealBottom() + 0.2f)
		{
    		ResourceManager.Instance.InstantiateByName("BRICK_PLACED_POOF_" + Random.Range(1,4), pos);
		}
	}
	
	public float speedWhenPlaced
	{
		get
		{
			return _speedWhenPlaced;	
		}
	}
}
