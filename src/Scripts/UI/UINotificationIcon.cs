/*
 * A badge that shows a count. Setting count rewrites the label and shows the background and label
 * only when the count is above zero. Subclasses override _Init to supply counts and Cleanup, run
 * from OnDestroy, to stop.
 */
using UnityEngine;

public class UINotificationIcon : MonoBehaviour, ICleanup {
	public int count {
		get { return _count; }
		set { _count = value; _UpdateCounter(); }
	}
	private int _count;
	
	private GameObject _background;
	private UILabel _label;
	
	void Start() {
		_Init();
	}
	
	void OnDestroy() {
		Cleanup();
	}
	
	// INIT -------------------------------------------------------------------------------------------------
	
	protected virtual void _Init() {
		// The first UISprite found under this object serves as the background.
		_background = gameObject.GetComponentInChildren<UISprite>().gameObject;
		_label = gameObject.GetComponentInChildren<UILabel>();
		
		// Goes through the property, so the badge starts hidden.
		count = 0;
	}
	
	// CLEANUP -----------------------------------------------------------------------------------------------
	
	public virtual void Cleanup() {}
	
	// OTHER --------------------------------------------------------------------------------------------------
	
	private void _UpdateCounter() {
		_label.text = count.ToString();
		_background.SetActive(count > 0);
		_label.gameObject.SetActive(count > 0);
	}
}
