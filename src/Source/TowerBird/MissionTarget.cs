/*
 * A mission target that counts OBSTACLE_HIT events per GameObject carried in the event data. It
 * completes once any one object reaches the target count. Activate resets the counts and
 * subscribes to the event; DeActivate drops the counts and unsubscribes, so Activate must run
 * before any hit arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class BridsWithOneBrickMissionTarget : MissionTarget
{
	
	private int _targetNrOfBirds;
	
	// Tracking variables
	private int _maxNrOfBirdsHit;
	/// <summary>
	/// Hit count per object; only the highest count matters for completion.
	/// </summary>
	private Dictionary<GameObject,int> _brickHitCounts;
	
	public BridsWithOneBrickMissionTarget(int targetNrOfBirdsIn, string replaceIn = null) : base(replaceIn)
	{
		_targetNrOfBirds = targetNrOfBirdsIn;
	}
	
	
	public override void Activate (int missionLevel)
	{
		_brickHitCounts = new Dictionary<GameObject, int>();
		_maxNrOfBirdsHit = 0;
		EventManager.Instance.AddEventListener(GameEvent.OBSTACLE_HIT, _HandleObstacleHit);
	}
	
	public override void DeActivate ()
	{
		_brickHitCounts = null;
		if (EventManager.exists)
		{
			EventManager.Instance.RemoveEventListener(GameEvent.OBSTACLE_HIT, _HandleObstacleHit);
		}
	}
	
	private void _HandleObstacleHit(BaseEvent evt)
	{
		GameObject brickObj = evt.data as GameObject;
		
		if (!_brickHitCounts.ContainsKey(brickObj)) 
		{
			_brickHitCounts[brickObj] = 0;
		}
		_brickHitCounts[brickObj]++;
		// With a target of 3, hits on A, B, A, A leave A at 3 and B at 1, so the max reaches 3 and
		// A's third hit completes the target.
		if (_brickHitCounts[brickObj] > _maxNrOfBirdsHit)
		{
			_maxNrOfBirdsHit = _brickHitCounts[brickObj];
		}
		
		Debug.Log("_HandleObstacleHit" + brickObj.name + " " + _brickHitCounts[brickObj] + " " + isCompleted());
		
		// Completion is checked after every hit.
		if (isCompleted())
		{
			_TargetCompleted();
		}
	}
	
	public override bool isCompleted()
	{
		return _maxNrOfBirdsHit >= _targetNrOfBirds;
	}
}
