/*
 * Compares a numeric variable with a per-level target, either as an absolute value or relative to
 * a baseline captured on activation. While active, it listens to the event named after the
 * variable, reports progress, and completes or fails according to the comparison type. The
 * baseline lives in its own VarManager variable keyed by mission id and variable name, with -1
 * meaning none. It therefore survives deactivation and is cleared by Finish.
 */
using UnityEngine;

public class VarMissionTarget : MissionTarget
{
	public const string HIGHER_THAN_OR_EQUAL 	= "HIGHER_THAN_OR_EQUAL";
	public const string LOWER_THAN 				= "LOWER_THAN";
	public const string LOWER_THAN_OR_EQUAL 	= "LOWER_THAN_OR_EQUAL";

	public VarMissionTarget(
		string varNameIn, 
		float[] targetsIn, 
		MissionTargetComparisonType missionTargetComparisonType = MissionTargetComparisonType.HIGHER_THAN_OR_EQUAL, 
		bool relativeIn = false, 
		string replaceIn = null) : base(replaceIn)
	{
		_varName 	= varNameIn;
		_targets 	= targetsIn;
		_type 		= missionTargetComparisonType.ToString();
		_relative 	= relativeIn;
	}

	public override void Init(Mission mission)
	{
		base.Init(mission);

		if (_relative)
		{
			// Relative targets register their baseline variable with a starting value of -1 and
			// pass it to SaveDataManager.
			Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>(_parentMission.id + _varName, -1f));
            Singleton<SaveDataManager>.Instance.RegisterVar(_parentMission.id + _varName);
		}
	}

	/// <summary>
	/// everytime a mission is completed, the _relativeValue should be reset (to NOT relative)
	/// </summary>
	public override void Finish()
	{
		if (_relative)
		{	
			_relativeValue = -1;
		}
	}
	
	public override void Activate(int missionLevel)
	{
		base.Activate(missionLevel);

		Singleton<EventManager>.Instance.AddEventListener(_varName, _HandleVarChange);

		// The baseline is captured only if none is stored, so reactivating an unfinished mission
		// keeps counting from where it started.
		if (_relative && _relativeValue == -1)
		{
			_relativeValue = Singleton<VarManager>.Instance.GetVarFloat(_varName);
		}
	}
	
	public override void DeActivate()
	{
		if (Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(_varName,_HandleVarChange);
		}
	}

	private void _HandleVarChange(BaseEvent evt)
	{
		float varValue = Singleton<VarManager>.Instance.GetVarFloat(_varName); 

		// The handler subtracts the baseline only when one is stored (non-negative); for example,
		// a baseline of 40 and a value of 65 give 25.
		if (_relative && _relativeValue >= 0)
		{
			varValue -= _relativeValue;
		}

		_TargetUpdated();

		// Only HIGHER_THAN_OR_EQUAL can complete here; LOWER_THAN_OR_EQUAL fails once the value
		// exceeds the target, and LOWER_THAN fails once it reaches it.
		if (_type == HIGHER_THAN_OR_EQUAL)
		{
			if (varValue >= _targets[_missionTargetIndex])
			{
				_TargetCompleted();
			}
		}
		else if (_type == LOWER_THAN_OR_EQUAL)
		{
			if (varValue > _targets[_missionTargetIndex])
			{
				_TargetFailed();
			}
		}
        else if(_type == LOWER_THAN)
        {
            if (varValue >= _targets[_missionTargetIndex])
            {
                _TargetFailed();
            }
        }
	}

	public override bool isCompleted()
	{
		float varValue = Singleton<VarManager>.Instance.GetVarFloat(_varName);
		if (_relative)
		{
			varValue -= _relativeValue;
		}

		if (_type == HIGHER_THAN_OR_EQUAL)
		{
			return varValue >= _targets[_missionTargetIndex];
		}
		else if (_type == LOWER_THAN_OR_EQUAL)
		{
            return varValue <= _targets[_missionTargetIndex];
		}
        else if(_type == LOWER_THAN)
        {
            return varValue < _targets[_missionTargetIndex];
        }

		return false;
	}
	
	protected float _relativeValue {
		get
		{
			return Singleton<VarManager>.Instance.GetVar<float>(_parentMission.id + _varName);
		}
		set
		{
			Singleton<VarManager>.Instance.SetVar<float>(_parentMission.id + _varName, value);
		}
	}

	public override int GetReplaceValue()
	{
		if (_relative)
		{
			// Relative targets return the remaining amount: target 20, baseline 40 and value 50
			// give 20 - 10 = 10. Otherwise the raw value is returned.
			return (int)(_targets[_missionTargetIndex] - (Singleton<VarManager>.Instance.GetVarFloat(_varName) - _relativeValue));
		}
		else
		{
			return (int)Singleton<VarManager>.Instance.GetVarFloat(_varName);
		}
	}

	public override int GetTargetValue()
	{
		return (int)_targets[_missionTargetIndex];
	}

	protected int _missionTargetIndex
	{
		get
		{
			// Levels beyond the last target reuse it: with three targets, level 5 gives index 2.
			return Mathf. Min (
							_missionLevel, 
							_targets.Length - 1
							);
		}
	}

	protected string 	_varName;
	protected float[] 	_targets;
	private string 		_type;
	protected bool 		_relative;
}
