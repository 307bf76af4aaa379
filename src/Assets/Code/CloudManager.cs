/*
 * Spawns and recycles background clouds on one parallax layer. Reset destroys all clouds and, with
 * HIGH_QUALITY, creates five and keeps the manager active; otherwise it deactivates its own
 * GameObject, which also stops Update. Leaving MAIN for INTRO adds two more clouds off to the
 * left, tower-level changes tween cloud colours, and Update wraps any cloud that drifts past the
 * right edge back to the left at a random height.
 */
using UnityEngine;
using System.Collections;

public class CloudManager : MonoBehaviour {
	private GameObject _cloudLayerBack2;
    private GameObject _cloudCameraBack2;
    
    private int _currentColorIndex;
    
    private ArrayList _clouds;

    /// <summary>
    /// One colour per tower level; with a single entry only level 0 passes the range check in
    /// _HandleTowerLevelChange.
    /// </summary>
    private Color[] _foregroundColors = new Color[] {
        new Color(212f / 255f, 226f / 255f, 245f / 255f)
    };
	
    private Color[] _backgroundColors = new Color[] {
        new Color(212f / 255f, 226f / 255f, 245f / 255f)
    };

	void Start() {
		Singleton<EventManager>.Instance.AddEventListener("TowerLevel", _HandleTowerLevelChange);
		Singleton<EventManager>.Instance.AddEventListener(StateEvent.CHANGE, _HandleStateChange);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.RESET_GAME, _HandleResetGame);
		Singleton<EventManager>.Instance.AddEventListener("HIGH_QUALITY", _HandleQualityChanged);
		
		_clouds = new ArrayList();	    	    		
		
		_cloudLayerBack2 = GameObject.Find("BackgroundParallax/CloudBack2/CloudLayerBack2");
		_cloudCameraBack2 = GameObject.Find("BackgroundParallax/ParallaxCameraContainer/CloudParallaxCameraBack2");
				
		_Reset();
	}
	
	private void _Reset() {
		_currentColorIndex = 0;
		
		if(_clouds != null) {
			foreach (GameObject c in _clouds) {
				Destroy(c);
			}
		}
		
		_clouds = new ArrayList();
		
		if (Singleton<VarManager>.Instance.GetVar<bool>("HIGH_QUALITY")) {
			gameObject.SetActive(true);
			_CreateClouds(0, 5);
		} else {
			gameObject.SetActive(false);
		}
	}
	
	private void _CreateClouds(int min, int max) {
		for(var i = min; i < max; i++) {
			// Prefabs cycle through Cloud1 to Cloud11: i = 0..4 loads Cloud1..Cloud5, i = 6 and 7
			// load Cloud7 and Cloud8.
			var prefab = (GameObject)Resources.Load("Game/Clouds/Cloud"+((i % 11) + 1), typeof(GameObject));
			var cloud = (GameObject)Instantiate(prefab, new Vector3(), Quaternion.identity);
			var cloudScript = cloud.GetComponent<CloudBehaviour>();
			
			float r = 0;
			Vector3 pos = new Vector3();
			r = Random.Range(0.5f, 1f);
			cloudScript.minY = 0.3f;
			cloudScript.maxY = 1.3f;
			cloudScript.layer = _cloudLayerBack2;
			cloudScript.layerCamera = _cloudCameraBack2.GetComponent<Camera>();
			cloudScript.SetColor(_backgroundColors[_currentColorIndex]);
		
			// Screen x is random across the camera width; screen y runs from 0.3 to 1.3 of the
			// camera's top pixel, so some clouds start above the view.
			pos = cloudScript.layerCamera.ScreenToWorldPoint(
				new Vector3( Random.Range(0, cloudScript.layerCamera.pixelRect.x + cloudScript.layerCamera.pixelWidth)
				           , Random.Range((cloudScript.layerCamera.pixelRect.y + cloudScript.layerCamera.pixelHeight) * cloudScript.minY, (cloudScript.layerCamera.pixelRect.y + cloudScript.layerCamera.pixelHeight) * cloudScript.maxY)
				           , cloudScript.layerCamera.nearClipPlane)
				);
			
			pos.z = 1f;
			// Speed is random in 0.5..1 units per second before the wind factor.
			cloudScript.velocityX = r;
			cloud.layer = cloudScript.layer.layer;
			cloud.transform.parent = cloudScript.layer.transform;
			
			// Offset first group outside camera view to make clouds appear more in real time
			if(min > 0) {
				// Later batches start four cloud widths further left so they drift in instead of
				// appearing in view.
				pos.x -= 4*cloud.renderer.bounds.size.x;
			}
			
			cloud.transform.position = pos;
			_clouds.Add(cloud);
		}
	}
	
	void OnDestroy() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener("TowerLevel", _HandleTowerLevelChange);
			Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE, _HandleStateChange);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.RESET_GAME, _HandleResetGame);
			Singleton<EventManager>.Instance.RemoveEventListener("HIGH_QUALITY", _HandleQualityChanged);
		}
	}

	private void _HandleResetGame(BaseEvent evt) {
		_Reset();
	}
	
	private void _HandleTowerLevelChange(BaseEvent evt) {
		_currentColorIndex = Singleton<VarManager>.Instance.GetVar<int>("TowerLevel");
		
		if(_currentColorIndex < 0 || _currentColorIndex >= _backgroundColors.Length) {
			return;
		}
		
		foreach (GameObject c in _clouds) {
			Vector3 p = c.transform.position;				
			CloudBehaviour cb = c.GetComponent<CloudBehaviour>();
			// z above 0 picks the background colour, otherwise the foreground colour.
			if(p.z > 0) {
				cb.TweenToColor(_backgroundColors[_currentColorIndex], 2f);
			} else {
				cb.TweenToColor(_foregroundColors[_currentColorIndex], 2f);
			}
		}
	}
	
	private void _HandleStateChange(BaseEvent evt) {
		var newState = (string) ((StateEvent)evt).stateName;
		var oldState = (string) ((StateEvent)evt).prevStateName;

		if(newState == "INTRO" && oldState == "MAIN") {
			_CreateClouds(6, 8);
		}
	}
	
	void Update() {
		foreach(GameObject c in _clouds) {
			CloudBehaviour cScript = c.GetComponent<CloudBehaviour>();
            var camera = cScript.layerCamera;
			Vector3 screenPos = camera.ScreenToWorldPoint(new Vector3(camera.pixelRect.x + camera.pixelWidth, 0, camera.nearClipPlane));
			
			// Past the right edge plus half a width the cloud is fully off screen; it reappears
			// half a width left of the left edge at a random height and z 10.
			if(c.transform.position.x > screenPos.x + c.renderer.bounds.size.x / 2f) {
				Vector3 p = camera.ScreenToWorldPoint(new Vector3(0
				           , Random.Range((cScript.layerCamera.pixelRect.y + cScript.layerCamera.pixelHeight) * cScript.minY, (cScript.layerCamera.pixelRect.y + cScript.layerCamera.pixelHeight) * cScript.maxY)
				           , camera.nearClipPlane)
				);
				p.z = 10f;
				p.x -= c.renderer.bounds.size.x / 2f;
				c.transform.position = p;
			}
		}
	}
	
	private void _HandleQualityChanged(BaseEvent e) {
		_Reset();
	}
}
