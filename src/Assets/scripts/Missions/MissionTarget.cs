/// <summary>
/// Base class for one mission condition: it keeps the parent mission from Init and the level from
/// Activate, and subclasses report progress through _TargetUpdated, _TargetCompleted and
/// _TargetFailed, which raise the matching events. By default a target reports not completed and
/// returns -1 for both the target and replace values; a null replace text makes hasReplaceText
/// false.
/// </summary>
public class MissionTarget
{
	protected Mission _parentMission;

	public MissionTarget(string replaceTextIn)
	{
		_replaceText = replaceTextIn;
	}

	public delegate void MisionTargetStatusHandler(MissionTarget missionTarget);
	public event MisionTargetStatusHandler OnTargetCompleted;
	public event MisionTargetStatusHandler OnTargetFailed;
	public event MisionTargetStatusHandler OnTargetUpdated;

	public virtual void Init(Mission mission)
	{
		_parentMission = mission;
	}
	
	public virtual void Finish()
	{
	}
	
	public virtual void Activate(int missionLevel)
	{
		_missionLevel = missionLevel;
	}
	
	public virtual void DeActivate()
	{
	}
	
	protected void _TargetUpdated()
	{
		if (OnTargetUpdated != null)
		{
			OnTargetUpdated(this);
		}
	}
	
	protected void _TargetCompleted()
	{
		OnTargetCompleted(this);
	}
	
	protected void _TargetFailed()
	{
		OnTargetFailed(this);
	}
	
	public virtual bool isCompleted()
	{
		return false;
	}

	private string _replaceText;
	public bool hasReplaceText { get { return _replaceText != null; } }
	public string replaceText { get { return _replaceText; } }

	public virtual int GetTargetValue()
	{
		return -1;
	}

	public virtual int GetReplaceValue()
	{
		return -1;
	}

	protected int _missionLevel = 0;
}
