/*
 * Counts a UILabel's number from a start value to a target in steps. startIncrement sizes each
 * step so the count takes roughly valueSubtractionTime seconds at one step per
 * valueSubtractionFrequency seconds. Update adds up frame time and steps once the interval is
 * exceeded, and stopIncrement jumps straight to the target and marks the count finished.
 */
using UnityEngine;

public class UIVarIncrementerLabel : MonoBehaviour
{
	private float _timeSinceLastIncrement;
	private int _incrementAmount;
	private int _currentValue;
	private int _targetValue;
	
	private bool _incrementStarted;
	private bool _incrementFinished;
	
	private UILabel _uiLabel;
	
	public float valueSubtractionFrequency = 0.1f;
	public float valueSubtractionTime = 1.0f;
	
	/// <summary>
	/// True only after stopIncrement has run, either from reaching the target or from an outside
	/// call.
	/// </summary>
	public bool incrementFinished { get { return _incrementFinished; } }
	
	// Use this for initialization
	void Start ()
	{
		_uiLabel = gameObject.GetComponent<UILabel>();
		if(_uiLabel == null)
			Debug.Log("UIVarIncrementerLabel needs a UILabel component!");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(_incrementStarted)
		{
			_timeSinceLastIncrement += Time.deltaTime;
			
			if(_timeSinceLastIncrement > valueSubtractionFrequency)
			{
				_incrementLabel();
			}
		}
	}
	
	public void startIncrement(int startValue, int targetValue)
	{
		if(_uiLabel == null)
			_uiLabel = gameObject.GetComponent<UILabel>();
		
		int targetIncrement = targetValue - startValue;
		
		// Step is total change times frequency over time, rounded: 0 to 100 with 0.1 and 1.0 gives
		// 10 per step. A non-zero change too small to round to a step gets 1 or -1 so the count
		// still moves.
		_incrementAmount = (int)Mathf.Round(targetIncrement*(valueSubtractionFrequency / valueSubtractionTime));
		if(_incrementAmount == 0)
		{
			if(targetIncrement > 0)
				_incrementAmount = 1;
			else if(targetIncrement < 0)
				_incrementAmount = -1;
		}
		
		_currentValue = startValue;
		_targetValue = targetValue;
		
		_uiLabel.text = _currentValue.ToString();
		
		_timeSinceLastIncrement = 0f;
		_incrementStarted = true;
		_incrementFinished = false;
	}
	
	public void stopIncrement()
	{
		// finish incrementing
		_uiLabel.text = _targetValue.ToString();
		_currentValue = _targetValue;
		_incrementAmount = 0;
		_incrementStarted = false;
		_incrementFinished = true;
	}
	
	private void _incrementLabel()
	{
		// The accumulator is reset, not reduced by the interval, so leftover time is dropped and
		// at most one step happens per frame.
		_timeSinceLastIncrement = 0f;
		
		_currentValue += _incrementAmount;
		_uiLabel.text = _currentValue.ToString();
			
		// E.g. 0 to 34 with defaults gives a step of 3 (3.4 rounded); labels show 3, 6 up to 33,
		// and at 33 only 1 remains, less than a step, so stopIncrement shows 34.
		if(_incrementAmount > 0)
		{
			if(_currentValue >= _targetValue)
			{
				stopIncrement();
			}
			else if(_incrementAmount > _targetValue - _currentValue)
			{
				// will overshoot target? if so, clamp to target
				stopIncrement();
			}
		}
		else if(_incrementAmount < 0)
		{
			// Mirror of the rising case: stop at or below the target, or when the next negative
			// step would pass under it.
			if(_currentValue <= _targetValue)
			{
				stopIncrement();
			}
			else if(_incrementAmount < _targetValue - _currentValue)
			{
				stopIncrement();
			}
		}
		else
		{
			// A zero step occurs only when start and target are equal, so the first tick ends the
			// count.
			stopIncrement();
		}
	}
}
