/*
 * Keeps this object inactive and parked at y -1000 until the TowerLevel var reaches exactly 6,
 * then activates it and tweens it over two seconds back to the local position it had at Start.
 * RESET_GAME hides and parks it again, and _showing stops repeated level events from restarting
 * the tween.
 */
using System.Collections;
using UnityEngine;

public class Stars : MonoBehaviour {
	
	Vector3 _pos;
	bool _showing;
	
	void Start () {
		EventManager.Instance.AddEventListener(GameEvent.RESET_GAME, _HandleResetGame);
		EventManager.Instance.AddEventListener("TowerLevel", _HandleTowerLevelChanged);
		
		_pos = transform.localPosition;
		_Reset();
	}
	
	void OnDestroy() {
		if (EventManager.exists) {
			EventManager.Instance.RemoveEventListener(GameEvent.RESET_GAME, _HandleResetGame);
			EventManager.Instance.RemoveEventListener("TowerLevel", _HandleTowerLevelChanged);
		}
	}
	
	void _Reset() {
		_showing = false;
		gameObject.SetActive(false);
		Vector3 pos = _pos;
		pos.y = -1000;
		gameObject.transform.localPosition = pos;
	}
	
	void _HandleResetGame(BaseEvent evt) {
		_Reset();
	}

	void _HandleTowerLevelChanged(BaseEvent evt) {
		if (!_showing && Singleton<VarManager>.Instance.GetVar<int>("TowerLevel") == 6) {
			_showing = true;
			gameObject.SetActive(true);
			Hashtable posParams = new Hashtable();
			posParams.Add("time", 2);
			posParams.Add("position", _pos);
			posParams.Add("islocal", true);
			iTween.MoveTo(gameObject, posParams);
		}
	}
}
