/*
 * Places a short-lived cross over a brick's on-screen spot in GUI space and removes it after time
 * seconds, or at once when the game ends. Positioning waits until both the brick and the GUI
 * camera are known, whichever arrives last, and happens only once.
 */
using System;
using UnityEngine;

public class LifeLostCross : MonoBehaviour
{
	#region private variables
	private UnityEngine.Camera _guiCamera;
	private Brick _brick;
	private bool _positionSet;
	#endregion

	#region public variables
	public float time = 0.5f;
	#endregion

    void Start()
    {
		transform.localPosition = new Vector3(0, 25, 0);
        transform.localScale = new Vector3(1, 1, 1);
        _guiCamera = UnityEngine.GameObject.Find("GuiCamera").camera;
        if (_brick != null)
        {
            _SetPosition();
        }

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_GAME, _HandleGameEnd);
    }
	
	private void _Remove()
	{
        UnityEngine.Object.Destroy(this.gameObject);
	}

	void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_GAME, _HandleGameEnd);
	}

	private void _HandleGameEnd(BaseEvent evt)
	{
		#region cancel invokation of method "removal" and execute removal instantly
		// Cancelling the pending removal first means the scheduled Invoke cannot call Destroy a
		// second time.
		CancelInvoke("_Remove");
		_Remove();
		#endregion
	}
	
	#region public properties
	[HideInInspector]
	public Brick brick
	{
		get
		{
			return _brick;
		}
		set
		{
			_brick = value;
			if (_brick != null && _guiCamera != null)
			{
				_SetPosition();
			}
		}
	}
	#endregion

	#region private methods
    private void _SetPosition()
    {
		if (_positionSet)
            return;
		
		_positionSet = true;

		// The brick is projected through the main camera to screen space, then back through the
		// GUI camera into GUI world space.
		var screenPosOfBrick = UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(brick.transform.position.x, brick.transform.position.y, UnityEngine.Camera.main.nearClipPlane));
        var guiPosOfBrickAdjusted = _guiCamera.ScreenToWorldPoint(screenPosOfBrick);
        
		// Clamping keeps the cross on screen: y no lower than -0.9, and x between -0.47 and 0.47.
		if (guiPosOfBrickAdjusted.y < -0.9f)
            guiPosOfBrickAdjusted.y = -0.9f;
        
        if (guiPosOfBrickAdjusted.x < -0.47f)
            guiPosOfBrickAdjusted.x = -0.47f;
        else if (guiPosOfBrickAdjusted.x > 0.47f)
            guiPosOfBrickAdjusted.x = 0.47f;
        
        transform.position = guiPosOfBrickAdjusted;
		
		Invoke("_Remove", time);
    }
	#endregion
}
