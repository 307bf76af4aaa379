/// <summary>
/// After Initialize, records the name from every StateEvent.CHANGE. A change to the target state
/// completes the target, and any other state reports failure.
/// </summary>
public class ObjectiveStateTarget : ObjectiveTarget
{
	private string _targetStateName;

	private string _currentStateName = string.Empty;

	public ObjectiveStateTarget(string targetStateNameIn, string replaceTextIn = null) : base(replaceTextIn)
	{
		_targetStateName = targetStateNameIn;
	}
	
	public override void Initialize(Objective parentObjectiveIn)
	{
		base.Initialize(parentObjectiveIn);

		EventManager.Instance.AddEventListener(StateEvent.CHANGE, _HandleStateChange);
	}
	
	private void _HandleStateChange(BaseEvent evt)
	{
		_currentStateName = (evt as StateEvent).stateName;

		if(_currentStateName == _targetStateName)
			_TargetCompleted();
		else
			_TargetFailed();
	}
}
