/*
 * Leaves a motion trail behind the brick. Every 0.025 s it spawns a new object one z unit back,
 * with the brick's rotation, scale, sprite collection and sprite id, plus a
 * SpeedUpMotionBlurEffect.
 */
using UnityEngine;

public class BrickTrailBehaviour : MonoBehaviour {

	private float						_currentTime;
	private Brick 						_brick;
	

	private void Start() 
	{
		_currentTime = Time.time;

		_brick = GetComponent<Brick>();
	}

	private void Update() 
	{
		if ( Time.time > _currentTime + 0.025f )
		{
			_currentTime = Time.time;
		
			tk2dSprite source = gameObject.GetComponent<tk2dSprite>();
					
			tk2dSpriteCollectionData collectionData = source.Collection;

			int spriteId = source.spriteId;

			Vector3 pos = gameObject.transform.position;
			pos.z += 1;

			GameObject shadowObject = new GameObject();
			shadowObject.transform.position = pos;
			shadowObject.transform.rotation = gameObject.transform.rotation;
			shadowObject.transform.localScale = gameObject.transform.localScale;

			tk2dSprite.AddComponent(
			shadowObject, // parent holder object
			collectionData,
			spriteId
			);
			
			shadowObject.AddComponent<SpeedUpMotionBlurEffect>();

			// this element has been placed, stop the trail
			if ( _brick != null && _brick.placed ) 
			{
				// remove own object
				Destroy( this );
			}
		}
	}
}
