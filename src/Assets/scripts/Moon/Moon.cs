/*
 * Keeps the moon hidden far below its scene position until a TowerLevel event arrives with the var
 * at 7, then activates it and tweens it back to its original local position over 2 seconds. A game
 * reset hides it again, and _showing stops a second descent while it is shown.
 */
using UnityEngine;
using System.Collections;

public class Moon : MonoBehaviour 
{
	private Vector3 _pos;
	private bool _showing;

	void Start () 
	{
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.RESET_GAME, _HandleResetGame);
		Singleton<EventManager>.Instance.AddEventListener("TowerLevel", _HandleTowerLevelChanged);		

		// The scene placement is saved before _Reset moves the moon away, and it is the target of
		// the descent.
		_pos = transform.localPosition;
		_Reset();
	}

	void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.RESET_GAME, _HandleResetGame);
			Singleton<EventManager>.Instance.RemoveEventListener("TowerLevel", _HandleTowerLevelChanged);
		}
	}

	private void _Reset()
	{
		_showing = false;
		gameObject.SetActive(false);

		Vector3 pos = _pos;
		pos.y = -1000f;
		gameObject.transform.localPosition = pos;
	}

	private void _HandleResetGame(BaseEvent evt)
	{
		_Reset();
	}

	private void _HandleTowerLevelChanged(BaseEvent evt)
	{
		if(!_showing && Singleton<VarManager>.Instance.GetVar<int>("TowerLevel") == 7)
		{
			_GoDown();
		}
	}
	
	private void _GoDown()
	{
		_showing = true;
		gameObject.SetActive(true);
		
		Hashtable iTweenParams = new Hashtable();
		iTweenParams.Add("time", 2);
		iTweenParams.Add("position", _pos);
		iTweenParams.Add("islocal", true);
		
		iTween.MoveTo(this.gameObject, iTweenParams);
	}
}
