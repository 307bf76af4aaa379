/*
 * Base for menu item views that defers setup until Unity's Start has run and Init has supplied an
 * item, or initNeeded is false. Setup then runs _Init, SetData and OnReady in that order, and
 * OnDestroy calls _Cleanup.
 */
using UnityEngine;

public class MenuItemRenderer : MonoBehaviour {
	
	public delegate void MenuItemRendererStatusHandler(MenuItemRenderer menuItemRenderer);
	public event MenuItemRendererStatusHandler OnReady;
	
	/// <summary>
	/// When false, Start alone triggers setup, and SetData gets whatever _menuItem holds, which is
	/// null if Init was never called.
	/// </summary>
	public bool initNeeded = true;
	
	protected DataItem _menuItem;
	private bool _started;
	protected bool _inititialized {
		get {
			return __inititialized;
		}
	}
	private bool __inititialized;
	private bool _initCalled;
	
	void Start() {
		_RemoveUIPanels(gameObject);
		_started = true;
		_CheckInit();
	}
	
	void OnDestroy() {
		_Cleanup();
	}
	
	public virtual void Init(DataItem item) {
		_menuItem = item;
		_initCalled = true;
		_CheckInit();
	}
	
	protected virtual void _Cleanup() {
	}
	/// <summary>
	/// Works in either order: Init before Start waits for Start, and Start before Init waits for
	/// Init. Each Init call after Start reruns the whole _Init, SetData and OnReady sequence.
	/// </summary>
	private void _CheckInit() {
		if(_started) {
			if(_initCalled || !initNeeded) {
				_Init();
				__inititialized = true;
				SetData(_menuItem);
				if(OnReady != null) {
					OnReady(this);
				}
			}
		}
	}
	
	protected virtual void _Init() {
	}

	public virtual void SetData(DataItem item) {
	}

	public virtual GameObject[] GetColliderContainers() {
		return new GameObject[0];
	}

	// Removes any UIPanels nested in the given GameObject
	protected void _RemoveUIPanels(GameObject go) {
		UIPanel[] panels = go.GetComponentsInChildren<UIPanel>();
		foreach (UIPanel uiPanel in panels) {
			Destroy(uiPanel);
		}
	}
	
}
