/*
 * Spawns, recolors and wraps the background parallax clouds. Start subscribes to game events,
 * finds the cloud layer and its camera, then calls _Reset, which creates eleven clouds only while
 * the HIGH_QUALITY var is true and destroys them when it is false. Each cloud's local z picks its
 * palette: z above 0 uses the CLOUD_BACK color for the current tower level, any other z uses
 * CLOUD_FRONT. A dark-clouds event runs two chained iTween value tweens that flash every cloud
 * toward its lightning color and back, then dispatches DARK_CLOUDS_DONE. Update puts clouds that
 * have passed the right screen edge back at the left edge.
 */
using UnityEngine;
using System.Collections;

public class BackgroundCloudManager : MonoBehaviour{
	
	private GameObject _layer;
	private Camera _camera;
	private Color _foregroundColor;
	private Color _backgroundColor;
	private int _colorIndex;
	/// <summary>
	/// Holds the spawned cloud GameObjects; the foreach loops cast each untyped entry back to
	/// GameObject.
	/// </summary>
	private ArrayList _clouds;

	// Use this for initialization
	void Start () {
		Singleton<EventManager>.Instance.AddEventListener("TowerLevel", _HandleTowerLevelChange);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.RESET_GAME, _HandleResetGame);
		Singleton<EventManager>.Instance.AddEventListener(CastEffectEvent.DARK_CLOUDS, _HandleDarkClouds);
		Singleton<EventManager>.Instance.AddEventListener("HIGH_QUALITY", _HandleQualityChanged);

		_colorIndex = 0;

		_clouds = new ArrayList();

		_layer = GameObject.Find("BackgroundParallax/CloudBack1/CloudLayerBack1");
		_camera = GameObject.Find("BackgroundParallax/ParallaxCameraContainer/CloudParallaxCameraBack1").camera;

		// Clouds exist only after this call, and only if HIGH_QUALITY is set.
		_Reset();
	}

	private void _CreateClouds(){
		// Create first set of clouds
		for(int i=0; i<8; i++){
			// Prefab index cycles 1 to 4, for example i = 5 gives (5 % 4) + 1 = 2, so CloudBack2.
			GameObject cloudPrefab = (GameObject)Resources.Load("Game/Clouds/CloudBack" + ((i % 4) + 1), typeof(GameObject));
			GameObject cloud = (GameObject)Object.Instantiate(cloudPrefab, new Vector3(), Quaternion.identity);

			BackgroundCloudBehaviour cloudBehaviour = cloud.GetComponent<BackgroundCloudBehaviour>();
			cloudBehaviour.velocityX = Random.Range(0.3f, 0.75f);
			// Random x lies between 0 and the right edge of the camera's pixel rect, with y 0 at
			// the bottom of the screen, converted to world units.
			Vector3 randomPos = _camera.ScreenToWorldPoint(new Vector3(Random.Range(0, _camera.pixelRect.x + _camera.pixelWidth), 0, _camera.nearClipPlane));
			// z alternates 0 and 1, so even clouds use the front palette and odd ones the back
			// palette; recoloring later reads this z to choose again.
			randomPos.z = i % 2;

			if(randomPos.z > 0){
				cloudBehaviour.SetColor(Singleton<ColorManager>.Instance.GetColorForLevel(_colorIndex, "CLOUD_BACK"));
				// Color each cloud blends toward when lightningTweenValue reaches 0.
				cloudBehaviour.lightningStartColor = new Color(0.03137255f, 0.105882354f, 0.16862746f, 1);
			} else {
				// Front clouds sit one unit lower than back clouds.
				randomPos.y--;
				cloudBehaviour.SetColor(Singleton<ColorManager>.Instance.GetColorForLevel(_colorIndex, "CLOUD_FRONT"));
				cloudBehaviour.lightningStartColor = new Color(0.12941177f, 0.28235295f, 0.3529412f, 1);
			}

			cloudBehaviour.layer = _layer;
			cloudBehaviour.layerCamera = _camera;
			cloud.layer = _layer.layer;
			cloud.transform.parent = _layer.transform;
			cloud.transform.localPosition = randomPos;
			
			_clouds.Add(cloud);
		}
		
		// Create second set of clouds
		for(int i=0; i<3; i++){
			// The second set uses only prefabs 1 to 3.
			GameObject cloudPrefab = (GameObject)Resources.Load("Game/Clouds/CloudBack" + ((i % 4) + 1), typeof(GameObject));
			GameObject cloud = (GameObject)Object.Instantiate(cloudPrefab, new Vector3(), Quaternion.identity);

			BackgroundCloudBehaviour cloudBehaviour = cloud.GetComponent<BackgroundCloudBehaviour>();
			// These clouds do not drift.
			cloudBehaviour.velocityX = 0;
			// Upper bound grows with i: i = 0 gives 0, so the first sits at the left edge; i = 1
			// up to a third of the width; i = 2 up to two thirds.
			Vector3 randomPos = _camera.ScreenToWorldPoint(new Vector3(Random.Range(0, (_camera.pixelRect.x + _camera.pixelWidth)/3 * i), 0, _camera.nearClipPlane));
			randomPos.z = 1;
			randomPos.x++;

			// No lightningStartColor is set here, so these clouds keep the value stored on the
			// prefab.
			cloudBehaviour.SetColor(Singleton<ColorManager>.Instance.GetColorForLevel(_colorIndex, "CLOUD_BACK"));

			cloudBehaviour.layer = _layer;
			cloudBehaviour.layerCamera = _camera;
			cloud.layer = _layer.layer;
			cloud.transform.parent = _layer.transform;
			cloud.transform.localPosition = randomPos;
			
			_clouds.Add(cloud);
		}
	}

	private void _HandleDarkClouds(BaseEvent evt){
		// Every cloud starts the flash at its normal color.
		_HandleLightningUpdate(1f);

		// Lightning in
		Hashtable lightningIn = new Hashtable();
		lightningIn.Add("time", 0.15f);
		lightningIn.Add("from", 1);
		// Going from 1 to 0 over 0.15 s turns clouds fully to their lightning color.
		lightningIn.Add("to", 0);
		lightningIn.Add("ignoretimescale", false);
		lightningIn.Add("easetype", "linear");
		lightningIn.Add("onupdate", "_HandleLightningUpdate");
		lightningIn.Add("onupdatetarget", gameObject);
		// The second tween starts only when this one ends.
		lightningIn.Add("oncomplete", "_HandleLightningInComplete");
		lightningIn.Add("oncompletetarget", gameObject);
		
		iTween.ValueTo(gameObject, lightningIn);
	}

	private void _HandleLightningInComplete(){
		Hashtable lightningDelay = new Hashtable();
		lightningDelay.Add("time", 0.5f);
		lightningDelay.Add("delay", 0.5f);
		// After a 0.5 s hold, 0 back to 1 over 0.5 s restores the normal color.
		lightningDelay.Add("from", 0);
		lightningDelay.Add("to", 1);
		lightningDelay.Add("ignoretimescale", false);
		lightningDelay.Add("easetype", "linear");
		lightningDelay.Add("onupdate", "_HandleLightningUpdate");
		lightningDelay.Add("onupdatetarget", gameObject);
		lightningDelay.Add("oncomplete", "_HandleLightningOutComplete");
		lightningDelay.Add("oncompletetarget", gameObject);
		
		iTween.ValueTo(gameObject, lightningDelay);
	}

	private void _HandleLightningUpdate(float val){
		foreach(GameObject cloud in _clouds){
			BackgroundCloudBehaviour cloudBehaviour = cloud.GetComponent<BackgroundCloudBehaviour>();
			// The setter recomputes and applies the sprite color straight away.
			cloudBehaviour.lightningTweenValue = val;
		}
	}

	private void _HandleLightningOutComplete(){
		// Lets listeners know the dark-clouds effect has finished.
		Singleton<EventManager>.Instance.DispatchEvent(new CastEffectEvent(CastEffectEvent.DARK_CLOUDS_DONE));
	}

	private void _Reset(){
		_colorIndex = 0;

		if(Singleton<VarManager>.Instance.GetVar<bool>("HIGH_QUALITY")){
			// Creating only when the list is empty keeps repeated reset or quality events from
			// spawning duplicates.
			if(_clouds == null || _clouds.Count == 0){ // only create clouds if high quality
				_CreateClouds();
			}

			// Time 0 snaps every cloud to the level-0 palette.
			foreach(GameObject cloud in _clouds){
				Vector3 localPosition = cloud.transform.localPosition;
				CloudBehaviour cloudBehaviour = cloud.GetComponent<CloudBehaviour>();
				if(localPosition.z > 0){
					cloudBehaviour.TweenToColor(Singleton<ColorManager>.Instance.GetColorForLevel(_colorIndex, "CLOUD_BACK"), 0);
				} else {
					cloudBehaviour.TweenToColor(Singleton<ColorManager>.Instance.GetColorForLevel(_colorIndex, "CLOUD_FRONT"), 0);
				}
			}
		} else {
			// destroy clouds if there are any
			foreach(GameObject cloud in _clouds){
				// In low quality all clouds are removed and the list is replaced with an empty
				// one.
				GameObject.Destroy(cloud);
			}

			_clouds = new ArrayList();
		}
	}

	void OnDestroy(){
		// The manager may already be gone during teardown, so listeners are removed only if it
		// still exists.
		if(Singleton<EventManager>.exists){
			Singleton<EventManager>.Instance.RemoveEventListener("TowerLevel", _HandleTowerLevelChange);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.RESET_GAME, _HandleResetGame);
			Singleton<EventManager>.Instance.RemoveEventListener(CastEffectEvent.DARK_CLOUDS, _HandleDarkClouds);
			Singleton<EventManager>.Instance.RemoveEventListener("HIGH_QUALITY", _HandleQualityChanged);
		}
	}

	private void _HandleResetGame(BaseEvent evt){
		_Reset();
	}

	private void _HandleTowerLevelChange(BaseEvent evt){
		// The new level comes from VarManager, and clouds fade to its palette over 2 seconds.
		_colorIndex = Singleton<VarManager>.Instance.GetVar<int>("TowerLevel");
		foreach(GameObject cloud in _clouds){
			Vector3 localPosition = cloud.transform.localPosition;
			BackgroundCloudBehaviour cloudBehaviour = cloud.GetComponent<BackgroundCloudBehaviour>();
			if(localPosition.z > 0){
				cloudBehaviour.TweenToColor(Singleton<ColorManager>.Instance.GetColorForLevel(_colorIndex, "CLOUD_BACK"), 2f);
			} else {
				cloudBehaviour.TweenToColor(Singleton<ColorManager>.Instance.GetColorForLevel(_colorIndex, "CLOUD_FRONT"), 2f);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Infinitely move clouds
		foreach(GameObject cloud in _clouds){
			Vector3 rightEdge = _camera.ScreenToWorldPoint(new Vector3(_camera.pixelRect.x + _camera.pixelWidth, 0, _camera.nearClipPlane));
			Vector3 currentPosition;

			// Wraps only once the cloud is fully off screen (center past the edge by half its
			// width), then places it half a width left of the left edge so it re-enters unseen; y
			// and z are kept.
			if(cloud.transform.position.x > rightEdge.x + cloud.renderer.bounds.size.x/2){
				currentPosition = cloud.transform.position;
				Vector3 leftEdge = _camera.ScreenToWorldPoint(new Vector3(0, 0, _camera.nearClipPlane));
				currentPosition.x = leftEdge.x - cloud.renderer.bounds.size.x/2;
				cloud.transform.position = currentPosition;
			}
		}
	}

	private void _HandleQualityChanged(BaseEvent e){
		_Reset();
	}
}
