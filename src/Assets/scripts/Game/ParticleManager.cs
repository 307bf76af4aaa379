/*
 * Drives the scene's snow and confetti particle systems from global particle events. Snow starts
 * only when the HIGH_QUALITY var is true; snow and confetti stop on their stop events; and a game
 * reset clears existing snow particles. Listeners are added in Start and removed in OnDestroy if
 * the event manager still exists.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
	public ParticleSystem snow;
	public ParticleSystem dust;
	public ParticleSystem confetti;
	
	private void Start()
	{
		Singleton<EventManager>.Instance.AddEventListener(ParticleEvent.SNOW_START, _HandleSnowStart);
		Singleton<EventManager>.Instance.AddEventListener(ParticleEvent.SNOW_STOP, _HandleSnowStop);
		Singleton<EventManager>.Instance.AddEventListener(ParticleEvent.WIND_START, _HandleWindStart);
		Singleton<EventManager>.Instance.AddEventListener(ParticleEvent.WIND_STOP, _HandleWindStop);
		Singleton<EventManager>.Instance.AddEventListener(ParticleEvent.CONFETTI_START, _HandleConfettiStart);
		Singleton<EventManager>.Instance.AddEventListener(ParticleEvent.CONFETTI_STOP, _HandleConfettiStop);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.RESET_GAME, _HandleResetGame);
	}

	private void OnDestroy()
	{
		// The EventManager may already be destroyed at teardown, which is why its existence is
		// checked before listeners are removed.
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(ParticleEvent.SNOW_START, _HandleSnowStart);
			Singleton<EventManager>.Instance.RemoveEventListener(ParticleEvent.SNOW_STOP, _HandleSnowStop);
			Singleton<EventManager>.Instance.RemoveEventListener(ParticleEvent.WIND_START, _HandleWindStart);
			Singleton<EventManager>.Instance.RemoveEventListener(ParticleEvent.WIND_STOP, _HandleWindStop);
			Singleton<EventManager>.Instance.RemoveEventListener(ParticleEvent.CONFETTI_START, _HandleConfettiStart);
			Singleton<EventManager>.Instance.RemoveEventListener(ParticleEvent.CONFETTI_STOP, _HandleConfettiStop);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.RESET_GAME, _HandleResetGame);
		}	
	}
	
	private void _HandleSnowStart(BaseEvent evt)
	{	
		// When quality is low the start event is ignored and no snow plays.
		if(Singleton<VarManager>.Instance.GetVar<bool>("HIGH_QUALITY"))
			snow.Play();
	}
	
	private void _HandleSnowStop(BaseEvent evt)
	{
		// Stop ends emission; particles already emitted keep going until their lifetime ends.
		snow.Stop();
	}

	private void _HandleResetGame(BaseEvent evt)
	{
		// Clear removes only the particles that are alive; it does not change whether the system
		// is playing.
		snow.Clear();
	}
	
	private void _HandleConfettiStart(BaseEvent evt)
	{
		confetti.Play();
	}
	
	private void _HandleConfettiStop(BaseEvent evt)
	{
		confetti.Stop();
	}
	
	private void _HandleWindStart(BaseEvent evt)
	{	
	}
	
	private void _HandleWindStop(BaseEvent evt)
	{
	}
}
