/*
 * Squashes and stretches the brick sprite while it moves. OnFingerMove records a drag speed that
 * falls back to 0 when no new call comes for 0.1 s. Update picks a target scale each frame from
 * the rotation, the downward-move flags and that speed, then eases the sprite halfway toward it.
 * When the brick collides, the scale is reset to 1 and the component removes itself.
 */
using UnityEngine;

public class BrickMovementScaleBehaviour : MonoBehaviour {

	private tk2dSprite			_graphic;
	private Brick				_brick;
	
	private float _fingerSpeed  = 0;

	private float _sizeX;
	private float _sizeY;
	
	private float _scaleX = 1; 
	private float _scaleY = 1;

	private void Start() 
	{

		// retrieve graphic and its size
		_graphic = GetComponent<tk2dSprite>();
		Bounds bounds = _graphic.GetBounds();

		// Extents are half sizes, so doubling gives the full width and height used as the ratio
		// base.
		_sizeX = bounds.extents.x * 2;
		_sizeY = bounds.extents.y * 2;
		
		_brick = GetComponent<Brick>();
	}

	private void OnFingerMove( float amount ) {
		_fingerSpeed = amount;

		// Cancelling first means each call pushes the reset another 0.1 s later.
		CancelInvoke("ResetFingerSpeed");
		Invoke("ResetFingerSpeed", 0.1f);
	}

	private void ResetFingerSpeed() {
		_fingerSpeed = 0;
	}

	private void _EndEffect() 
	{
		_graphic.scale = new Vector3(1, 1, 1);
		Destroy( this );
	}

	private void Update() 
	{
		if ( _brick.collided ) 
		{
			_EndEffect();
			return;
		}

		Vector3 scale = _graphic.scale;

		float newX = 1;
		float newY = 1;
		float rot = transform.rotation.eulerAngles.z;

		float xTreshold = 0.08f;
		float yTreshold = 0.5f;

		// For example, a speed of 250 gives 0.5, and anything at or beyond ±500 gives 1.
		float xFactor = Mathf.Min( 1, Mathf.Abs (_fingerSpeed / 500) );

		// The remainder rounds to 0 only for angles near 0 or 180 degrees; every other angle takes
		// the swapped-axis branch.
		if (Mathf.Round (rot % 180) == 0) {
			// flat
			if ( _brick.moveDown && _brick.allowMoveDown ) {
				newY = (_sizeY + xTreshold) / (_sizeY);
				newX = (_sizeX - xTreshold) / (_sizeX);
			} else {
				newX = (_sizeX + yTreshold*xFactor) / _sizeX;
				newY = (_sizeY - yTreshold*xFactor) / _sizeY;
			}
		} else {
			if ( _brick.moveDown && _brick.allowMoveDown ) {
				newX = (_sizeX + xTreshold) / (_sizeX);
				newY = (_sizeY - xTreshold) / (_sizeY);
			} else {
				newY = (_sizeY + yTreshold*xFactor) / _sizeY;
				newX = (_sizeX - yTreshold*xFactor) / _sizeX;
			}
		}

		// Moving halfway per frame, a target of 1.08 from 1 gives 1.04, 1.06, 1.07 over three
		// frames.
		_scaleX += ( newX - _scaleX ) / 2;
		_scaleY += ( newY - _scaleY ) / 2;

		_graphic.scale = new Vector3( _scaleX, _scaleY, scale.z );
	}
}
