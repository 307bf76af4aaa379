/*
 * Destroys its own object as soon as its particle system has finished playing, or right away if it
 * has none.
 */
using UnityEngine;

public class BirdHitParticleController : MonoBehaviour
{
	ParticleSystem _particleSystem;
	
	void Start()
	{
		_particleSystem = gameObject.GetComponent<ParticleSystem>();
	}
	
	void Update()
	{
		if( _particleSystem == null || !_particleSystem.IsAlive() )
			Destroy(gameObject);
	}
}
