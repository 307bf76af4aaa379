using UnityEngine;

// very simple class that shakes an object
public class BrickShakeBehaviour : MonoBehaviour {

	private float 					_amountX;
	private float 					_amountY;
	private bool 					_started;
	private Vector3 				_originalPosition;

	private float					_time 				= 0;
	private float					_timePassed			= 0;
	
	public delegate void			BrickShakeBehaviourEventHandler( BrickShakeBehaviour brickShakeBehaviour );
	public event BrickShakeBehaviourEventHandler OnStopShake;

	/**
	 * Starts the shake
	 */
	public void StartShake( float amountX = 0.5f, float amountY = 0.5f, float time = 0 ) 
	{
		_amountX 	= amountX;
		_amountY 	= amountY;
		_time 		= time;
		_timePassed	= 0;

		_started 		= true;
		_originalPosition 	= transform.position;
	}
	
	private void Update() 
	{
		// if shake started
		if ( _started ) 
		{

			// calculate random values for position
			Vector3 position = new Vector3( _originalPosition.x, _originalPosition.y, _originalPosition.z );
			// Offsets are always taken from the captured position, so they never build up across
			// frames.
			position.x += Random.Range( -_amountX, _amountX );
			position.y += Random.Range( -_amountY, _amountY );

			transform.position = position;


			// stop shake when the time is over
			if ( _time > 0 ) 
			{
				_timePassed += Time.deltaTime;
				if ( _timePassed >= _time ) 
				{
					StopShake();
				}
			}
		}
	}

	/**
	 * Stop shaking the brick. Resets the object to its original position
	 */
	protected void StopShake() 
	{
		_started = false;
		transform.position = _originalPosition;

		// invoke stop shake
		if ( OnStopShake != null )
		{
			OnStopShake(this);
		}
	}
}
