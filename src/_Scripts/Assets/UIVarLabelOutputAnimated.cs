/*
 * Animates the inherited labels from the last displayed value to each new one with an iTween value
 * tween, rounding intermediate values when round is set. _SetValue restarts the tween from the
 * current displayed value; the update callback feeds _UpdateLabels and completion clears _running.
 * With resetOnStartGame, the start-game event stops any tween and shows zero.
 */
using UnityEngine;
using System.Collections;

public class UIVarLabelOutputAnimated : UIVarLabelOutput {
	public float delay = 0.5f;
	public float timeLow = 0.3f;
	public float timeHigh = 1f;
	public float timeValueTresshold = 1000;
	public bool round = true;
	public bool resetOnStartGame = true;
	
	private float _currentValue = 0f;
	private float _targetValue = 0f;
	private bool _running;
	
	
	protected override void _Init ()
	{
		base._Init();
		if(resetOnStartGame)
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_GAME, _HandleStartGame);
	}
	
	protected override void _Cleanup ()
	{
		base._Cleanup ();
		
		if(Singleton<EventManager>.exists)
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleStartGame);
	}
	protected override void _SetValue (float val)
	{
		_targetValue = val;
		Hashtable args = new Hashtable();
		// Stops the running tween so the new one starts from the value last displayed.
		iTween.Stop(gameObject);
		// iTween sends these callbacks by name to this GameObject, so the handler methods must
		// keep these exact names.
		args.Add("onupdate", "_HandleVarLabelTweenUpdate");
		args.Add("oncomplete", "_HandleVarLabelTweenComplete");
		args.Add("from", _currentValue);
		args.Add("to", _targetValue);
		// Changes larger than timeValueTresshold use timeHigh: with defaults, 0 to 1500 takes 1 s
		// and 0 to 500 takes 0.3 s.
		float newTime = timeLow;
		if (Mathf.Abs(_targetValue - _currentValue) > timeValueTresshold)
			newTime = timeHigh;

		args.Add("time", newTime);
		// The delay applies only when no tween is running, so a value arriving mid-tween continues
		// at once from where the display is.
		if (!_running)
			args.Add("delay", delay);

		iTween.ValueTo(gameObject, args);

		_running = true;
	}
	
	private void _HandleVarLabelTweenUpdate(float val)
	{
		// The unrounded value is kept so a restarted tween begins exactly where this one stopped.
		_currentValue = val;
		if (round)
			val = Mathf.Round(val);

		_UpdateLabels(val);
	}
	
	private void _HandleVarLabelTweenComplete()
	{
		_running = false;
	}
	
	private void _HandleStartGame(BaseEvent evt)
	{
		iTween.Stop(gameObject);
		_running = false;
		_currentValue = 0;
		_targetValue = 0;
		_UpdateLabels(_targetValue);
	}
}
