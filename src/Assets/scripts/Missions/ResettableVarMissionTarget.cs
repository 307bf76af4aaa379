/// <summary>
/// A variable target whose goal restarts from the variable's current value whenever one of its
/// reset events fires; it listens to those events only while active.
/// </summary>
public class ResettableVarMissionTarget : VarMissionTarget
{
	private string[] _resetEventNames;
	private float[] _startTargets;

	public ResettableVarMissionTarget(
		string varNameIn, 
		float[] targetsIn, 
		string[] resetEventNamesIn, 
		MissionTargetComparisonType typeIn = MissionTargetComparisonType.HIGHER_THAN_OR_EQUAL, 
		bool relativeIn = false, 
		string replaceIn = null) : 
		base(varNameIn,targetsIn,typeIn,relativeIn,replaceIn)
	{
		_resetEventNames = resetEventNamesIn;
		// The base class stores targetsIn itself and the reset handler overwrites entries in it,
		// so this copy keeps the original goals.
		_startTargets = (float[])targetsIn.Clone();
	}

	public override void Activate(int missionLevel)
	{
		base.Activate(missionLevel);
		for (int e = 0; e < _resetEventNames.Length; e++)
		{
			Singleton<EventManager>.Instance.AddEventListener(_resetEventNames[e], _HandleResetEvent);
		}
	}

	public override void DeActivate()
	{
		base.DeActivate();
		for (int e = 0; e < _resetEventNames.Length; e++)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(_resetEventNames[e], _HandleResetEvent);
		}
	}

	protected void _HandleResetEvent(BaseEvent evt)
	{
		UnityEngine.Debug.Log("_HandleResetEvent: " + evt.type);

		// Each reset raises the goal by the current value: a start target of 10 with the variable
		// at 7 becomes 17, and a relative target also takes 7 as its new baseline.
		_targets[_missionTargetIndex] = _startTargets[_missionTargetIndex] + Singleton<VarManager>.Instance.GetVarFloat(_varName);

		if (_relative)
		{
			_relativeValue = Singleton<VarManager>.Instance.GetVarFloat(_varName);
		}
	}
}
