/*
 * While started, fires a burst at a random point in the upper half of the screen: a half-scale
 * poof, a firework emitting 20 particles and a pitched brick sound. Bursts come 0.1 to 0.76
 * seconds apart and are parented under GameWorld.
 */
using UnityEngine;

public class FireworksManager : Singleton<FireworksManager>
{
	private bool _started;
	private GameObject _gameWorld;
	private float time;
	private float nextTime;
	
	void Start()
	{
		_gameWorld = GameObject.Find("GameWorld");
	}
	
	public void StartFireworks()
	{
		_started = true;
	}
	
	public void StopFireworks()
	{
		_started = false;
	}
	
	void Update () {
		if(!_started)
			return;
		
		time += Time.deltaTime;
		// nextTime starts at 0, so the first burst comes on the first frame after StartFireworks;
		// each burst then resets time and draws a new wait.
		if(time > nextTime)
		{
			time = 0;
			nextTime = Random.Range(0.1f, 0.76f);
			var clickLocation =
				Camera.main.ScreenToWorldPoint(
					new Vector3(Random.Range(0, Screen.width),
						Random.Range(Screen.height / 2, Screen.height),
						5));
			
			clickLocation.z = 8;
			var poof = ResourceManager.Instance.InstantiateByName("POOF", clickLocation, _gameWorld);
			poof.transform.localScale = new Vector3(0.5f, 0.5f, 1);
			var fireworks = ResourceManager.Instance.InstantiateByName("FIREWORKS", clickLocation, _gameWorld);
			var particles = fireworks.GetComponent<ParticleSystem>();
			particles.Emit(20);
			
			AudioManager.Instance.PlayClip("SFX_BRICK_PLACED_HEAVY", 0f, Random.Range(1.5f, 2.5f), 0.5f);
		}
	}
}
