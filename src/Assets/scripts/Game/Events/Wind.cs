/*
 * Wind event: for 8 seconds it pushes every brick in the manager's list except the current one,
 * using a force that rises and falls on a sine wave, and it sets the dust particles' z speed from
 * the same wave. Start and stop are sent as particle events. With autoStart set, it begins after 3
 * seconds and does not stop itself.
 */
using UnityEngine;

public class Wind : InGameEvent
{
	public float horizontalForce = 8f;
	public float verticalForce = 10f;

	public bool autoStart;		

	private float _startTime;
	private float _runningTime;
	private ParticleSystem _dust;

	private void Start()
	{
		if(autoStart)
		{
			Invoke("_StartEvent", 3f);
		}
	}
	
	protected override void _StartEvent()
	{
		base._StartEvent();
		_dust = GameObject.Find("Dust").GetComponent<ParticleSystem>();
		_runningTime = 8f;		
		// The π/2 offset makes the sine start at -1, so sinrel is 0 on the first frame and peaks
		// at 1 after π seconds.
		_startTime = Time.time + Mathf.PI * .5f;	
		
		Singleton<EventManager>.Instance.DispatchEvent(new ParticleEvent(ParticleEvent.WIND_START, null));
	}
	
	protected override void _StopEvent(bool natural)
	{
		if(Singleton<EventManager>.exists)
			Singleton<EventManager>.Instance.DispatchEvent(new ParticleEvent(ParticleEvent.WIND_STOP, null));
	}

	private void FixedUpdate()
	{
		if(_started)
		{
			float sinrel = (Mathf.Sin(Time.time - _startTime) + 1) * .5f;
			
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[_dust.particleCount];
			int num = _dust.GetParticles(particles);
			for (int i = 0; i < num; ++i)
			{
				Vector3 velocity = particles[i].velocity;
				velocity.z = sinrel * 10 * particles[i].size + 0.2f;
				particles[i].velocity = velocity;
			}
			_dust.SetParticles(particles, particles.Length);
			foreach (Brick brick in Singleton<BrickManager>.Instance.bricks)
			{
				if (brick != Singleton<BrickManager>.Instance.currentBrick)
				{
					brick.gameObject.rigidbody.AddForce(new Vector3(sinrel * horizontalForce, sinrel * verticalForce, 0));
				}
			}

			_runningTime -= Time.deltaTime;
			if(_runningTime <= 0 && !autoStart)
			{
				Stop(true);
			}
		}
	}
}
