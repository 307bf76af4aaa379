/*
 * FPSTracker measures frame rate from the first brick placed after each START_GAME. It averages
 * per-frame rates over half-second intervals and keeps the lowest and highest interval averages.
 * At each solidified checkpoint it logs the running average, minimum and maximum, then resets
 * them. PerformanceManager persists across scene loads and attaches the tracker, along with
 * AutoBuilder, when Init is called.
 */
using UnityEngine;

public class FPSTracker : MonoBehaviour
{
	public const float _INTERVAL_DURATION = 0.5f;
	public const float _LOG_HEIGHT_INCREMENT = 10;

	/// <summary>
	/// Starts at float.MaxValue so that the first interval average always becomes the minimum. Each
	/// log resets it to this value.
	/// </summary>
	private float _minFPS = float.MaxValue;
	private float _intervalAccumulatedFPS;
	private float _totalAccumulatedFPS;
	private int _intervalFramesAmount;
	private int _totalFramesAmount;
	private float _intervalTimeleft;
	private float _maxFPS;
	private bool _tracking;

	private void Start()
	{
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.CHECKPOINT_SOLIDIFIED, _HandleCheckpointSolidified);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_GAME, _HandleStartGame);
	}

	private void OnDestroy()
	{
		if(Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CHECKPOINT_SOLIDIFIED, _HandleCheckpointSolidified);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleStartGame);
		}
	}

	private void Update()
	{
		if(!_tracking)
		{
			return;
		}

		_intervalTimeleft -= Time.deltaTime;
		// Time.deltaTime is scaled, so dividing timeScale by it gives the unscaled rate. At
		// timeScale 0.5 and deltaTime 0.008, this adds 62.5.
		_intervalAccumulatedFPS += Time.timeScale / Time.deltaTime;
		_intervalFramesAmount++;

		// Minimum and maximum come from interval averages, not single frames. Frames of an
		// unfinished interval join the totals only when that interval closes.
		if(_intervalTimeleft <= 0.0F)
		{
			float averagedIntervalFramerate = _intervalAccumulatedFPS / _intervalFramesAmount;
			if(averagedIntervalFramerate < _minFPS)
			{
				_minFPS = averagedIntervalFramerate;
			}
			if(averagedIntervalFramerate > _maxFPS)
			{
				_maxFPS = averagedIntervalFramerate;
			}

			_totalAccumulatedFPS += _intervalAccumulatedFPS;
			_totalFramesAmount += _intervalFramesAmount;

			_intervalTimeleft = _INTERVAL_DURATION;
			_intervalAccumulatedFPS = 0.0F;
			_intervalFramesAmount = 0;
		}
	}

	private void _LogSubtotal(string ID)
	{
		float averagedTotalFramerate = _totalAccumulatedFPS / _totalFramesAmount;
		
		string logMessage = "FPS log " + ID + " (avg, min, max):\n";
		logMessage += string.Format("{0:F2} ",averagedTotalFramerate);
		logMessage += string.Format("{0:F2} ",_minFPS);
		logMessage += string.Format("{0:F2}\n",_maxFPS);
		
		// Decimal points become commas, so 59.87 is logged as 59,87.
		Debug.Log(logMessage.Replace('.',','));
	}

	private void _HandleCheckpointSolidified(BaseEvent evt)
	{
		_LogSubtotal(Singleton<VarManager>.Instance.GetVar<int>("Checkpoints").ToString());
		
		_totalAccumulatedFPS = 0.0F;
		_totalFramesAmount = 0;
		_minFPS = float.MaxValue;
		_maxFPS = 0.0F;
	}

	private void _HandleBrickPlaced(BaseEvent evt)
	{
		// Removes itself, so only the first brick after each START_GAME turns tracking on.
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);

		_tracking = true;
	}

	private void _HandleStartGame(BaseEvent evt)
	{
		_intervalTimeleft = _INTERVAL_DURATION;
		_intervalAccumulatedFPS = 0.0F;

		_totalAccumulatedFPS = 0.0F;
		_intervalFramesAmount = 0;
		_totalFramesAmount = 0;
		_maxFPS = 0.0F;
		_minFPS = float.MaxValue;

		_tracking = false;

		// The check keeps a repeated START_GAME before any brick from registering the handler
		// twice.
		if(!Singleton<EventManager>.Instance.HasEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced))
		{
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
		}
	}
}

public class PerformanceManager : Singleton<PerformanceManager> {

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	private void OnDestroy()
	{
	}

	public void Init()
	{
		// Calling Init again adds another of each component.
		gameObject.AddComponent<AutoBuilder>();
		gameObject.AddComponent<FPSTracker>();
	}
}
