/*
 * Checks, each time START_GAME fires while the target is active, whether a string variable's value
 * is in a fixed set, and completes or fails the target accordingly.
 */
using System;
using System.Collections.Generic;

public class StringVarInSetAtStartMissionTarget : MissionTarget
{
	public const string IN_SET 		= "IN_SET";
	public const string NOT_IN_SET 	= "NOT_IN_SET";

	public StringVarInSetAtStartMissionTarget(string varNameIn, List<string> setIn, MissionTargetComparisonType missionTargetComparisonType = MissionTargetComparisonType.IN_SET, string replaceIn = null) : base(replaceIn)
	{
		_varName 	= varNameIn;
		_set 		= setIn;
		// The enum's name is kept as a string and compared with IN_SET and NOT_IN_SET; any other
		// comparison type makes every check fail.
		_type 		= missionTargetComparisonType.ToString();
	}
	
	public override void Activate(int missionLevel)
	{
		base.Activate(missionLevel);

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_GAME, _HandleStartGame);

		// Cleared on activation, so an earlier activation's result is not reported before the next
		// game start.
		_isCompleted = false;
	}
	
	public override void DeActivate()
	{
		if (Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleStartGame);
		}
	}

	private void _HandleStartGame(BaseEvent evt)
	{
		string varString = Singleton<VarManager>.Instance.GetVar<string>(_varName);

		bool contains = _set.Contains(varString);

		if ((_type == IN_SET && contains) || (_type == NOT_IN_SET && !contains))
		{
			_isCompleted = true;
			_TargetCompleted();
		}
		else
		{
			_isCompleted = false;
			_TargetFailed();
		}
	}

	public override bool isCompleted()
	{
		return _isCompleted;
	}

	protected string _varName;
	protected List<string> _set;
	private string _type;

	private bool _isCompleted;
}
