/*
 * Shows one of two child objects, "Locked" or "Unlocked", according to locked; Awake finds them
 * and applies the initial value, which is unlocked by default.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
	private GameObject _lockedObject;
	private GameObject _unlockedObject;

	private bool _locked = false;

	public bool locked {
		get {
			return _locked;
		}
		set 
		{
			_locked = value;
			_lockedObject.SetActive(_locked);
			_unlockedObject.SetActive(!_locked);
		}
	}

	void Awake()
	{
		_lockedObject = ZentaVel.FindChildByName(gameObject, "Locked");
		_unlockedObject = ZentaVel.FindChildByName(gameObject, "Unlocked");

		locked = _locked;
	}
}
