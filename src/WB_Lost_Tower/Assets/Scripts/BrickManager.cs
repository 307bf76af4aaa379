using UnityEngine;

public class DangerLabelBehaviour : MonoBehaviour
{
	private Brick _brick;
	private GameObject _dangerMarker;
	[HideInInspector]
	public BrickManager brickManager;
	private Camera _guiCamera;

	void Start()
	{
		transform.localPosition = new Vector3(0, 25, 0);
		transform.localScale = new Vector3(1, 1, 1);
		_guiCamera = GameObject.Find("GuiCamera").camera;
		_dangerMarker = ZentaVel.FindChildByName(gameObject, "DangerMarker");
		_dangerMarker.SetActive(false);
		if(_brick != null)
			_SetPosition();
	}

	void OnDestroy()
	{
		CancelInvoke("_ShowDangerMarker");
	}

	[HideInInspector]
	public Brick brick
	{
		get	{
			return _brick;
		}
		set	{
			_brick = value;
		}
	}

	void Update () {
		if(brick != null)	{
			if(!_dangerMarker.activeSelf)
				Invoke("_ShowDangerMarker", 0.4f);
			_SetPosition();
			if(!brick.IsFalling())	{
				brickManager.labelCount--;
				brick.hasLabel = false;
				Destroy(gameObject);
			}
		}
		else {
			brickManager.labelCount--;
			Destroy(gameObject);
		}
	}

	void _ShowDangerMarker()	{
		_dangerMarker.SetActive(true);
	}
	
	void _SetPosition()	{
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(new Vector3(brick.transform.position.x, brick.transform.position.y, Camera.main.nearClipPlane));
		
		Vector3 guiPoint = _guiCamera.ScreenToWorldPoint(screenPoint);
		if(guiPoint.y < -0.99f)
			guiPoint.y = -0.99f;
		if(guiPoint.x < -0.6f)
			guiPoint.x = -0.6f;
		else if(guiPoint.x > 0.6f)
			guiPoint.x = 0.6f;
		transform.position = guiPoint;
	}		
}
