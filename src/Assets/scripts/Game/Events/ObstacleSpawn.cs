/*
 * Drops the nail in from a point up and to the left while it shrinks from four times its size,
 * with its collider and the crack hidden. When the move ends, iTween calls _EnableObstacle, which
 * shakes the nail, shows the crack and turns the collider on. One random duration of 0.5 to 1
 * second drives both tweens.
 */
using UnityEngine;
using System.Collections;

public class ObstacleSpawn : MonoBehaviour
{

    public GameObject nail;   
    public GameObject crack;
    public float objectHeight;
	private BrickManager brickManager;

    private Vector3 _startPos;
	private float _spawnTime;
	private bool _triggered;


	void Start () 
	{
		if(!_triggered)
		{
			_TriggerObstacle();
			_triggered = true;
		}
	}

    void _EnableObstacle()
    {
		Hashtable shakeOptions = new Hashtable();
		shakeOptions.Add("amount", new Vector3(0.1f, 0.1f, 0f));
		shakeOptions.Add("time", 1f);
		iTween.ShakeScale(nail, shakeOptions);
        crack.renderer.enabled = true;
		nail.collider.enabled = true;
    }    
  
    void _TriggerObstacle()
    {
		_spawnTime = Random.Range(.5f, 1f);
		nail.collider.enabled = false;
        crack.renderer.enabled = false;

		Hashtable iTweenOptions = iTween.Hash(
			"scale", new Vector3(4, 4, 1),
			"easetype", "easeInExpo",
			"time", _spawnTime);

		iTween.ScaleFrom (nail, iTweenOptions);


        // _startPos is still the zero vector here, so the nail flies in from (-15, 15, 0), and the
        // collision handler is given that same point.
        _startPos.x -= 15;
        _startPos.y += 15;

        iTweenOptions = new Hashtable();
		iTweenOptions.Add("position", _startPos);
		iTweenOptions.Add("easetype", "easeInExpo");
		iTweenOptions.Add("time", _spawnTime);
		iTweenOptions.Add("oncomplete", "_EnableObstacle");
		iTweenOptions.Add("oncompletetarget", this.gameObject);

        iTween.MoveFrom(nail, iTweenOptions);

        nail.GetComponent<ObstacleCollisionHandler>().startPos = _startPos;
    }
}
