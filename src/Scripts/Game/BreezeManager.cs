/*
 * Spawns short-lived breeze animations on the front cloud layer, at a rate set by the wind phase,
 * and destroys each one after its sprite animation ends. Start finds the layer, camera and wind
 * controller and subscribes to pause, resume and quality events. The animation-completed callback
 * only queues the finished object; the next Update removes and destroys it before deciding whether
 * to spawn another. Switching high quality off deactivates the manager and destroys every live
 * breeze.
 */
using UnityEngine;

public class BreezeManager : MonoBehaviour 
{
	private GameObject _layer;
	private GameObject _camera;
	private WindController _windController;
	private bool _enabled = true;
	/// <summary>
	/// Filled by the animation callback and emptied at the top of Update, so breezes are destroyed
	/// in the frame loop and not inside the animator's callback.
	/// </summary>
	private System.Collections.ArrayList _breezesToRemove = new System.Collections.ArrayList();
	private System.Collections.ArrayList _breezes = new System.Collections.ArrayList();
	
	
	// Use this for initialization
	void Start () 
	{
		_layer = GameObject.Find("CloudLayerFront1");
		_camera = GameObject.Find("CloudParallaxCameraFront1");
		
		GameObject windObject = GameObject.Find("Wind");
		if(windObject != null)
		{
			_windController = windObject.GetComponent<WindController>();
		}
		
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.PAUSE, _handlePause);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.RESUME, _handleResume);
		Singleton<EventManager>.Instance.AddEventListener("HIGH_QUALITY", _HandleQualityChanged);
		
		// Applies the current quality setting at once instead of waiting for the first
		// HIGH_QUALITY event.
		_HandleQualityChanged(null);
	}
	
	
	void OnDestroy()
	{
		if(Singleton<EventManager>.Instance)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.PAUSE, _handlePause);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.RESUME, _handleResume);  
			Singleton<EventManager>.Instance.RemoveEventListener("HIGH_QUALITY", _HandleQualityChanged);
		}
	}
	
	
	private void _handlePause (BaseEvent e) 
	{
		_enabled = false;
	}
	
	
	private void _handleResume (BaseEvent e) 
	{
		_enabled = true;
	}
	
	
	private void _HandleQualityChanged(BaseEvent e)
	{
		if(VarManager.Instance.GetVar<bool>("HIGH_QUALITY"))
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
			
			foreach(GameObject breeze in _breezes)
			{
				Destroy(breeze);
			}
			_breezes.Clear();
			_breezesToRemove.Clear();
		}
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// Runs before the pause checks, so breezes that finish while paused are still cleaned up.
		foreach(GameObject destroyBreeze in _breezesToRemove)
		{
			_breezes.Remove(destroyBreeze);
			Destroy(destroyBreeze);
		}
		_breezesToRemove.Clear();
		
		
		if(!_enabled)
		{
			return;
		}
		
		if(VarManager.Instance.GetVar<bool>("PHYSICS_PAUSED"))
		{
			return;
		}
		
		// Used when no Wind object exists.
		float windFase = 0.01f;
		if(_windController != null)
		{
			windFase = _windController.windfase;
		}
		
		// The int overload returns 0..249. With the default phase of 0.01 the threshold is 0.1, so
		// only 0 passes (1 in 250 per frame); a phase of 1 lets 0..9 pass (10 in 250).
		if(Random.Range(0,250) < (10f * windFase))
		{
			GameObject instance = ResourceManager.Instance.InstantiateByName("BREEZE", Vector3.zero);
			instance.transform.parent = _layer.transform;
			
			float randomScale = Random.Range(2.5f, 3f);
			instance.transform.localScale = new Vector3(randomScale, randomScale, randomScale);
			
			Camera cam = _camera.camera;
			// Picks a random pixel inside the camera's rect and projects it into the world at the
			// near clip plane.
			Vector3 position = cam.ScreenToWorldPoint(new Vector3(Random.Range(0, cam.pixelRect.x + cam.pixelWidth), Random.Range(0, cam.pixelRect.y + cam.pixelHeight), cam.nearClipPlane));
			instance.transform.position = position;
			
			tk2dSpriteAnimator sprite_ani = instance.GetComponent<tk2dSpriteAnimator>();
			sprite_ani.AnimationCompleted = _HandleCastAnimationCompleted;
			
			_breezes.Add(instance);
		}
	}
	
	
	private void _HandleCastAnimationCompleted(tk2dSpriteAnimator caller, tk2dSpriteAnimationClip currentClip)
	{
		caller.AnimationCompleted = null;
		
		_breezesToRemove.Add(caller.gameObject);
	}
}
