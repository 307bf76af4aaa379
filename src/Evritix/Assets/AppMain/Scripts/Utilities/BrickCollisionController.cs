using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks what this brick touches, keyed by the other collider, and decides whether it belongs to a
/// tower. It also offers rotation triggers and swept moves that stop short of hits.
/// </summary>
public class BrickCollisionController : MonoBehaviour {

	#region Constant definitions

	/// <summary>
	/// Touching must last over 0.25 s in a row before the brick counts as part of the tower.
	/// </summary>
	private const float MIN_PART_OF_TOWER_TIME = 0.25f;

	#endregion

	#region Variable definitions
	
	/// <summary>
	/// Filled in Awake by _InitColliders. Every GetReal getter iterates it.
	/// </summary>
	protected Collider[]							_colliders;
	
	// rotation colliders
	private CombinedTrigger[] 						_leftRotateTriggers;
	private CombinedTrigger[] 						_rightRotateTriggers;
	private GameObject[] 							_triggerColliders;

	// brick collider collisions
	private Dictionary<Collider, Brick> 			_collidingBricks;
	private Dictionary<Collider, BrickCollider> 	_collidingObjects;

	public delegate void BrickCollisionHandler ( BrickCollider brickCollider );
	public event BrickCollisionHandler 				BrickCollisionEnter;
	public event BrickCollisionHandler				BrickCollisionExit;
	public event System.Action<Vector3>				CollisionContact;

	/// <summary>
	/// Gap kept between this brick and what it hits. Moves stop this far short, doubled for large
	/// bricks, and GetRealWidth adds it back on both sides.
	/// </summary>
	public float									shrink;

	private bool									_isPartOfTower;
	private float									_isPartOfTowerTime;

	[HideInInspector]
	public bool										isTouchingTower;

	#endregion

	#region Gets and sets
	
	/// <summary>
	/// isCollidingWithObject counts only physical contacts. isCollidingWithBrick also includes
	/// sweep and trigger hits.
	/// </summary>
	public bool isCollidingWithObject 	{ get { return _collidingObjects.Count > 0; } }
	public bool isCollidingWithBrick 	{ get { return _collidingBricks.Count > 0; } }

	public Dictionary<Collider, BrickCollider> 	collidingObjects 	{ get { return _collidingObjects; } }
	public Dictionary<Collider, Brick> 			collidingBricks		{ get { return _collidingBricks; } }
	
	public Collider[] 							colliders 			{ get { return _colliders; } }

	public bool									isPartOfTower 		{ get { return _isPartOfTower; } }

	/**
	 * Get the real height of the colliders, including colliders inside.
	 * Height is from the y=0 point of the screen opposed to the bounds.extents
	 */
	public float GetRealHeight()
	{
		// Starts at int.MinValue so any collider wins. With no colliders, that value is returned.
		float height = int.MinValue;

		foreach ( Collider collider in _colliders )
		{
			// max
			float colliderHeight = collider.bounds.max.y;
			
			if ( colliderHeight > height )
			{
				height = colliderHeight;
			}
		}
		
		return height;
	}

	/**
	 * Get the actual width of this brick including all the colliders
	 * Width is linear
	 */
	public float GetRealWidth()
	{
		float smallestX = -100;
		float largestX = -100;
		
		foreach( Collider collider in _colliders )
		{	
			// min
			float colliderX = collider.bounds.min.x;
			float colliderXmax = collider.bounds.max.x;
			
			if ( smallestX == -100 || colliderX < smallestX )
			{
				smallestX = colliderX;
			}
			
			if ( largestX == -100 || colliderXmax > largestX )
			{
				largestX = colliderXmax;
			}
		}
		
		// Spans the leftmost min to the rightmost max, plus shrink on each side. For example, 0 to
		// 3 with shrink 0.1 and scale 1 gives 3.2.
		return Mathf.Abs( largestX - smallestX ) + ( 2 * shrink * transform.localScale.x );
	}

	/**
	 * Get the actual bottom of this brick including the colliders
	 */
	public float GetRealBottom()
	{
		// With no colliders, int.MaxValue is returned.
		float position = int.MaxValue;
		
		foreach( Collider collider in _colliders )
		{
			float colliderY = collider.bounds.min.y;
			
			if ( colliderY < position )
			{
				position = colliderY;
			}
		}
		
		return position;
	}

	/**
	 * Get the actual left of this brick including the colliders
	 */
	public float GetRealLeft()
	{
		float left = int.MaxValue;
		
		foreach( Collider collider in _colliders )
		{
			float colliderX = collider.bounds.min.x;
			
			if ( colliderX < left )
			{
				left = colliderX;
			}
		}
		
		return left;
	}

	/**
	 * Get the actual right of this brick including the colliders
	 */
	public float GetRealRight()
	{
		float right = int.MinValue;
		
		foreach( Collider collider in _colliders )
		{
			float colliderX = collider.bounds.max.x;
			
			if ( colliderX > right )
			{
				right = colliderX;
			}
		}
		
		return right;
	}

	#endregion

	#region Initialization

	private void Awake()
	{

		// create the colliding bricks dictionary
		_collidingBricks = new Dictionary<Collider, Brick>();
		_collidingObjects = new Dictionary<Collider, BrickCollider>();

		// init colliders
		_InitColliders();
	}

	private void Update()
	{

		// Destroyed colliders are pruned here, before LateUpdate recomputes tower state from what
		// remains.
		_UpdateCollidingObjects();
	}

	private void LateUpdate()
	{

		_UpdatePartOfTower();
	}

	protected virtual void _InitColliders() 
	{

		// Expects a child named "Collider". Every collider beneath it counts as part of this
		// brick.
		_colliders = ZentaVel.FindChildByName( gameObject, "Collider" ).GetComponentsInChildren<Collider>();
	}

	/**
	 * Create the trigger colliders that allow the player to see the rotation
	 * @param collisionShape the block shape to add the colliders to
	 */
	public virtual void CreateColliders() 
	{

		// Rebuilds the trigger arrays from CombinedTrigger children already present. Nothing is
		// instantiated here.
		_InitTriggerColliders();
	}

	private void _CreateColliders( float degrees )
	{
		GameObject collisionShape = transform.GetChild( 0 ).gameObject;

		int amount = (int)( 90 / degrees );

		_rightRotateTriggers = new CombinedTrigger[ amount ];
		_leftRotateTriggers = new CombinedTrigger[ amount ];

		_triggerColliders = new GameObject[ amount * 2 ];
		
		// one round will do for now
		createRotatedTriggers( _rightRotateTriggers, collisionShape, -degrees, amount, 0) ;	// degrees right
		createRotatedTriggers( _leftRotateTriggers, collisionShape, degrees, amount, amount ); 	// degrees left
	}

	/**
	 * Destroy the rotation trigger colliders
	 */
	public void DestroyColliders()
	{
		if ( _triggerColliders != null )
		{
			foreach ( GameObject collider in _triggerColliders )
			{
				Destroy( collider );
			}
		}

		// With the arrays null, rotation lookups fall back to the default rotation.
		_triggerColliders 	= null;
		_rightRotateTriggers 	= null;
		_leftRotateTriggers 	= null;
	}

	/**
	 *	Create rotated trigger areas that allow the player to see left and right rotations
	 */
	private void createRotatedTriggers( CombinedTrigger[] holder, GameObject collisionShape, float degrees, int amount, int colliderOffset ) 
	{

		for ( int i = 0 ; i < amount; i++ ) {

			GameObject triggerCollider = Instantiate( collisionShape, new Vector3( 0, 0, 0 ), Quaternion.Euler( 0, 0, degrees + ( i * degrees ) ) ) as GameObject;
			createTrigger( holder, triggerCollider, i, colliderOffset 	);
		}
	}

	/**
	 *	Create square trigger zone that allows the player to know when the block will snap towards that direction
	 */
	private void createTrigger( CombinedTrigger[] holder, GameObject triggerCollider, int i, int colliderOffset ) {

		Collider[] colliders = triggerCollider.GetComponentsInChildren<Collider>();
		foreach ( Collider collider in colliders )
		{
			collider.isTrigger = true;

			collider.gameObject.AddComponent<TriggerTest>();
		}

		holder[i] = triggerCollider.AddComponent<CombinedTrigger>();
		
		triggerCollider.transform.parent = transform;
		triggerCollider.transform.localPosition = new Vector3( 0, 0, 0);
		
		_triggerColliders[i + colliderOffset] = triggerCollider;
	}
	
	/**
	 * Init the triggers and create custom bounding boxes for these triggers that snaps to the bricks colliders.
	 */
	private void _InitTriggerColliders() 
	{
		CombinedTrigger[] triggers = gameObject.GetComponentsInChildren<CombinedTrigger>();
				
		// Each side holds half the triggers, so the children must split evenly between angles
		// below 180 and the rest.
		int amountPerSide = triggers.Length / 2;
		
		int leftTriggerIndex = 0;
		int rightTriggerIndex = 0;
		
		_triggerColliders = new GameObject[triggers.Length];
		_leftRotateTriggers = new CombinedTrigger[amountPerSide];
		_rightRotateTriggers = new CombinedTrigger[amountPerSide];
		
		foreach( CombinedTrigger trigger in triggers )
		{
			// add trigger
			_triggerColliders[ System.Array.IndexOf( triggers, trigger ) ] = trigger.gameObject;
			
			// left or right
			if ( triggers[ System.Array.IndexOf( triggers, trigger ) ].transform.localEulerAngles.z < 180.0f )
			{
				_leftRotateTriggers[leftTriggerIndex] = trigger;
				leftTriggerIndex++;
			}
			else
			{
				_rightRotateTriggers[rightTriggerIndex] = trigger;
				rightTriggerIndex++;
			}
		}
	}

	#endregion


	#region Collision detection

	/**
	 * Handle collision
	 * @param GameObject collision entered
	 */
	private void OnCollisionEnter( Collision collision )
	{
		// Enter handling runs first, then each contact point is raised.
		_HandleCollisionEnter( collision.collider );

		foreach ( ContactPoint contactPoint in collision.contacts ) 
		{
			OnCollisionContact( contactPoint.point );
		}
	}

	protected virtual void _HandleCollisionEnter( Collider otherCollider, bool realCollision = true ) 
	{
		if ( otherCollider != null ) 
		{
			
			// get the brick collider from the object
			BrickCollider hitBrickCollider = ZentaVel.FindComponentInParent<BrickCollider>( otherCollider.gameObject, true );
			
			// if gameObject returned was a brick collider component
			if ( hitBrickCollider != null ) 
			{
				
				// make sure colliders are up to date
				_UpdateCollidersOnEnter( hitBrickCollider, otherCollider, realCollision );
				
				OnBrickCollisionEnter( hitBrickCollider );
			}
		}
	}

	private void _HandleRayCastCollisions( RaycastHit[] hits )
	{
		foreach( RaycastHit hit in hits )
		{
			// Sweep hits pass realCollision false. They skip _collidingObjects but still enter
			// _collidingBricks.
			_HandleCollisionEnter( hit.collider, false );
		}		
	}

	/**
	 * Handle collision exit
	 * @param GameObject collision exit
	 */
	private void OnCollisionExit( Collision collision )
	{
		
		// validate game object
		Collider otherCollider = collision.collider;
		if ( otherCollider != null ) 
		{
			
			// get the brick collider from the object
			BrickCollider exitBrickCollider = ZentaVel.FindComponentInParent<BrickCollider>( otherCollider.gameObject, true );
			
			// if gameObject returned was a brick collider component
			if ( exitBrickCollider != null ) 
			{
				
				// make sure colliders are up to date
				_UpdateCollidersOnExit( exitBrickCollider, otherCollider );
				
				OnBrickCollisionExit( exitBrickCollider );
			}
		}
	}

	/**
	 * Update collider information
	 * @param BrickCollider brickCollider the colliding component
	 * @param object otherCollider the real component that's colliding
	 */
	private void _UpdateCollidersOnEnter( BrickCollider brickCollider, Collider otherCollider, bool realCollision = true ) 
	{
		
		// add the object (only if it doesn't exist yet)
		if ( realCollision )
		{
			// Duplicate enters for the same collider are ignored.
			if ( !_collidingObjects.ContainsKey( otherCollider ) ) 
			{
				_collidingObjects.Add( otherCollider, brickCollider );
			}
		}
		else
		{
			// A non-physical hit on a bird notifies the bird instead of being recorded.
			if ( brickCollider is BirdController )
			{
				( brickCollider as BirdController ).HandleCollision( gameObject );
			}
		}
		
		// add the brick (only if it doesn't exist yet)
		Brick brick = brickCollider.gameObject.GetComponent<Brick>();
		if ( brick != null && !_collidingBricks.ContainsKey( otherCollider ) ) 
		{
			_collidingBricks.Add( otherCollider, brick );
		}

		// update tower information
		_UpdatePartOfTower();
	}

	/**
	 * Update collider information
	 * @param BrickCollider brickCollider the colliding component
	 * @param object otherCollider the real component that's colliding
	 */
	private void _UpdateCollidersOnExit( BrickCollider brickCollider, Collider otherCollider ) 
	{

		
		// false remove them from the list
		if ( _collidingObjects.ContainsKey( otherCollider ) ) 
		{
			_collidingObjects.Remove( otherCollider );
		}
		
		// remove the brick as well
		Brick brick = brickCollider.gameObject.GetComponent<Brick>();
		if ( brick != null && _collidingBricks.ContainsKey( otherCollider ) ) 
		{
			_collidingBricks.Remove( otherCollider );
		}

		// update tower information
		_UpdatePartOfTower();
	}

	private void _UpdateCollidingObjects() 
	{

		// Removals are collected first because a dictionary cannot change during enumeration.
		ArrayList objectsToRemove = new ArrayList();
		
		// check if objects go away
		foreach( Collider collider in _collidingObjects.Keys ) 
		{
			
			// object is destroyed, remove it
			if ( collider == null || ( collider != null && collider.gameObject == null ) ) 
			{
				objectsToRemove.Add( collider );
			}
		}
		
		// remove it from the dictionary
		foreach( Collider collider in objectsToRemove )
		{
			_collidingObjects.Remove( collider );
		}
	}

	/**
	 * Update the tower information. This allows the brick collision controller to determin if it's part of a tower or not.
	 */
	private void _UpdatePartOfTower()
	{
		isTouchingTower = _IsCurrentlyTouchingTower();
		
		// Any update without contact resets the timer. At 60 fps, about 16 touching frames pass
		// 0.25 s.
		if ( isTouchingTower )
		{
			// update time
			_isPartOfTowerTime += Time.deltaTime;
		}
		else
		{
			// reset time
			_isPartOfTowerTime = 0;
		}
		
		// when time is fulfulled, then this brick is part of a tower
		_isPartOfTower = _isPartOfTowerTime > MIN_PART_OF_TOWER_TIME;
	}

	private bool _IsCurrentlyTouchingTower() 
	{
		// available
		foreach ( BrickCollider collidingObject in _collidingObjects.Values )
		{
			// Platform contact counts directly. Otherwise touching spreads through neighbours that
			// are part of, or touching, the tower.
			if (collidingObject is PlatformCollider)
			{
				return true;
			}

			if ( collidingObject != null && collidingObject.gameObject != null )
			{
				Brick brick = collidingObject.gameObject.GetComponent<Brick>();
				
				if ( brick != null && ( brick.isPartOfTower || brick.collisionController.isTouchingTower ) )
				{
					return true;
				}
			}
		}

		return false;
	}

	/**
	 * Handle a brick colliding with this brick
	 * @param BrickCollider collidingObject
	 */
	private void OnBrickCollisionEnter( BrickCollider brickCollider )
	{
		if( BrickCollisionEnter != null )
		{
			BrickCollisionEnter( brickCollider );
		}
	}

	/**
	 * Handle a brick stop colliding with this brick
	 * @param BrickCollider collidingObject
	 */
	private void OnBrickCollisionExit( BrickCollider brickCollider )
	{
		if( BrickCollisionExit != null )
		{
			BrickCollisionExit( brickCollider );
		}
	}

	#endregion

	#region Movement and collider helpers

	/**
	 * Set the size of the collider
	 * @param xShrink
	 * @param yShrink
	 */
	public virtual void SetColliderSize( float xShrink, float yShrink ) 
	{
		foreach ( Collider collider in _colliders ) 
		{
			if ( collider is BoxCollider ) {
				_SetColliderSize( collider as BoxCollider, xShrink, yShrink );
			}
		}
	}
	
	private void _SetColliderSize( BoxCollider boxCollider, float xShrink, float yShrink )
	{	
		_SetColliderSize( boxCollider, xShrink, yShrink, 0 );
	}
	
	private void _SetColliderSize( BoxCollider boxCollider, float xShrink, float yShrink, float yOffset ) 
	{
		// Adds rather than sets, so negative values shrink and repeated calls accumulate.
		boxCollider.size += new Vector3( xShrink, yShrink, 0 );
		boxCollider.center += new Vector3( 0, yOffset, 0 );
	}

	/**
	 * Get rotation and hit (including hit sensor)
	 * @param defaultRot amount of degrees to return if no colliders fit
	 * @return Vector3 rotation to be used
	 */
	public Vector3 GetRotationAndHitLeft( float defaultRot ) 
	{
		return _GetRotationAndHit( _leftRotateTriggers, defaultRot );
	}
	
	public Vector3 GetRotationAndHitRight( float defaultRot ) 
	{
		return _GetRotationAndHit( _rightRotateTriggers, defaultRot );
	}
	
	private Vector3 _GetRotationAndHit( CombinedTrigger[] triggers, float defaultRot ) 
	{
		
		// no triggers available
		if ( triggers == null || triggers.Length == 0 ) 
		{
			return Vector3.forward * defaultRot;
		}
		
		// select one rotation and use it
		bool hasCollision = false;
		// Walks the triggers in order and keeps the last one with collisions before the first
		// empty one. For counts 2, 1, 0, 3, the second is chosen.
		CombinedTrigger selectedTrigger = triggers[0];
		foreach ( CombinedTrigger trigger in triggers ) 
		{	
			if ( trigger.getCollisions() == 0 ) {
				break;
			}
			
			// collision is there, select this trigger
			hasCollision = true;
			selectedTrigger = trigger;
		}
		
		if ( hasCollision ) 
		{

			foreach( TriggerTest triggerTest in selectedTrigger.children ) 
			{
				foreach ( Collider collider in triggerTest.colliders ) 
				{
					// Colliders inside the chosen trigger are recorded as real collisions.
					_HandleCollisionEnter( collider );
				}
			}

			return Vector3.forward * selectedTrigger.gameObject.transform.localEulerAngles.z;
		}
		
		// no trigger selected
		return Vector3.forward * defaultRot;
	}

	public Vector3 GetMoveAndHit( Vector3 defaultMove ) 
	{
		return GetMoveAndHit( defaultMove, 0 );
	}

	public virtual Vector3 GetMoveAndHit( Vector3 defaultMove, float treshold ) 
	{
		float newShrink = shrink;
		
		// Large bricks keep twice the gap.
		if ( this.gameObject.GetComponent<Brick>().large )
		{
			newShrink *= 2;
		}

		// The sweep extends by the gap so hits inside it are found. treshold shortens the sweep.
		RaycastHit[] allMoveHits = this.gameObject.rigidbody.SweepTestAll( defaultMove.normalized, defaultMove.magnitude + newShrink - treshold );
		
		if ( allMoveHits.Length > 0 ) 
		{	
			// Every swept hit is recorded, not only the nearest.
			_HandleRayCastCollisions( allMoveHits );

			RaycastHit secondClosestHit = allMoveHits[0];

			foreach( RaycastHit hit in allMoveHits ) 
			{				
				if ( hit.distance < secondClosestHit.distance ) 
				{
					secondClosestHit = hit;
				}
			}
						
			// Stops the gap short of the nearest hit. For example, distance 1.0, shrink 0.1 and
			// treshold 0 give a move of 0.9 along the direction.
			return ( defaultMove.normalized * ( secondClosestHit.distance - newShrink + treshold ) );
		} 
		
		return defaultMove;
	}

	#endregion

	private void OnCollisionContact (Vector3 pos)
	{
		if ( CollisionContact != null )
		{
			CollisionContact( pos );
		}
	}
}
