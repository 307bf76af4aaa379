/*
 * Defines collider components for bricks, obstacles and platforms, of which only PlatformCollider
 * has behaviour. It records its starting local y, restores it on RESET_GAME, and while the state
 * is GAME rises or sinks by FLOATING_SPEED per second; its start and end game handlers do nothing.
 */
using UnityEngine;

public class BrickCollider : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}

public class ObstacleCollider : BrickCollider {
	
	// Use this for initialization
	new void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}

public class PlatformCollider : BrickCollider {
	private float _origYPos;
	
	// Use this for initialization
	new void Start () {
		// Recorded once, so every reset returns to the y the platform had when Start ran.
		_origYPos = gameObject.transform.localPosition.y;
		
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_GAME, _HandleGameStart);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_GAME, _HandleGameEnd);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.RESET_GAME, _HandleGameReset);
	}
	
	void OnDestroy() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleGameStart);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_GAME, _HandleGameEnd);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.RESET_GAME, _HandleGameReset);
		}
	}
	
	private void _HandleGameStart(BaseEvent evt) {
	}
	
	private void _HandleGameEnd(BaseEvent evt) {
	}
	
	private void _HandleGameReset(BaseEvent evt) {
		Vector3 tPos = gameObject.transform.localPosition;
		tPos.y = _origYPos;
		gameObject.transform.localPosition = tPos;
	}
	
	// Update is called once per frame
	void Update () {
		if (Singleton<StateManager>.Instance.state == "GAME") {
			if (Singleton<VarManager>.Instance.GetVar<float>("FLOATING_SPEED") != 0) {
				var pos = transform.localPosition;
				// Scaled by deltaTime: speed 0.5 at deltaTime 0.02 moves it 0.01 up; a negative
				// speed moves it down.
				pos.y = pos.y + Singleton<VarManager>.Instance.GetVar<float>("FLOATING_SPEED") * Time.deltaTime;
				transform.localPosition = pos;
			}
		}
	}
}
