/*
 * Each regular cast spawns a bird 5.5 units above the current height, at least 5 units left of the
 * newest tracked bird and never right of x −5. Each bird is tracked until it reports that it is
 * destroyed. On a stop, hit and destroy handlers are detached, and only a stop that is not natural
 * makes the birds destroy themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class Obstacle : InGameEvent {
	
	private const int _SPAWN_START_X = -5;
	private const int _MIN_SPAWN_X_DIST = 5;
	
	private List<GameObject> _obstacles;

	private int _obstacleCount;
	
	private bool __paused;

	public Obstacle() {
	}
		
	protected override void _StartEvent() {
		base._StartEvent();
		_obstacles = new List<GameObject>();
	}
 	
	protected override void _StopEvent(bool natural) {
		if (_obstacles != null) {
			foreach (GameObject o in _obstacles) {
				if (o != null) {
					BirdController bc = o.GetComponent<BirdController>();
					bc.OnHit -= _HandleHit;
					bc.OnDestroyed -= _HandleObstaceDestroy;			
					if (!natural) {
						bc.InitDestroy();
					}
				}
			}
			_obstacles = null;
		}
	}
	
	protected override void _CastSpell(bool brickChanged = false) {
		// Casts caused by a brick change are dropped entirely, so they neither count nor play.
		if (brickChanged) {
			return;
		}
		base._CastSpell(brickChanged);
	}
	
	protected override void _ExecuteSpell(bool brickChanged) {
		if(!brickChanged) {
			float obstacleX = _SPAWN_START_X;
			if(_obstacles.Count > 0) {
				// Example: if the newest bird is at x −7, the next one is placed at −12; if it is
				// at 2, −3 is clamped back to −5.
				obstacleX = _obstacles[_obstacles.Count-1].transform.position.x - _MIN_SPAWN_X_DIST;
				if(obstacleX > _SPAWN_START_X) {
					obstacleX = _SPAWN_START_X;
				}
			}
			float obstacleY = Singleton<VarManager>.Instance.GetVar<float>("Height") + 5.5f;
			_SpawnObstacle(obstacleX, obstacleY);
		}
		else {
			_EventCastDone();
		}
	}

	protected override void _SetMaxBricks() {
		_maxCastCount = level;		
	}
	
	private void _SpawnObstacle(float x, float y) {
		GameObject bird = Singleton<ResourceManager>.Instance.InstantiateByName("BIRD", new Vector3(x, y, 5.1f), null);
		Singleton<ResourceManager>.Instance.InstantiateByName("POOF", bird.transform.position, null);
		Singleton<EventManager>.Instance.DispatchEvent(new PowerUpEvent(PowerUpEvent.BIRD_SPAWNED, null));
		_obstacles.Add(bird);
		BirdController bc = bird.GetComponent<BirdController>();
		bc.OnHit += _HandleHit;
		bc.OnDestroyed += _HandleObstaceDestroy;	

		// The bird appears at once, so the event's part of the cast finishes right after spawning.
		_EventCastDone();
	}
	
	private void _HandleHit(BirdController bird) {
		bird.OnHit -= _HandleHit;
	}
	
	private void _HandleObstaceDestroy(BirdController bird) {
		bird.OnDestroyed -= _HandleObstaceDestroy;
		_obstacles.Remove(bird.gameObject);
	}
	
}
