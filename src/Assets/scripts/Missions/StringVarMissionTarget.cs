/// <summary>
/// Completes when a string variable equals a fixed target, checking on every event named after the
/// variable while the target is active.
/// </summary>
public class StringVarMissionTarget : MissionTarget
{
	public const string HIGHER_THAN = "HIGHER_THAN";
	public const string LOWER_THAN = "LOWER_THAN";

	public StringVarMissionTarget(string varNameIn, string targetIn, string replaceIn = null) : base(replaceIn)
	{
		_varName 	= varNameIn;
		_target 	= targetIn;
	}
	
	public override void Activate(int missionLevel)
	{
		Singleton<EventManager>.Instance.AddEventListener(_varName, _HandleVarChange);
	}
	
	public override void DeActivate()
	{
		if (Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(_varName, _HandleVarChange);
		}
	}

	private void _HandleVarChange(BaseEvent evt)
	{
		// Progress is announced on every change, before the equality check that may complete the
		// target.
		_TargetUpdated();
		if (_target == Singleton<VarManager>.Instance.GetVarString(_varName))
		{
			_TargetCompleted();
		}
	}

	public override bool isCompleted()
	{
		// Reads the current value directly, so the result holds even if no event has fired.
		return _target == Singleton<VarManager>.Instance.GetVarString(_varName);
	}

	private string _varName;
	private string _target;
}
