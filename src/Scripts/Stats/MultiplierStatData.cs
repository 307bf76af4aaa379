using UnityEngine;

// Keeps a target var at the value of a var times a factor (the score from the height).
public class MultiplierStatData : StatData
{
	private string _varNameTarget;
	private float _mult;
	
	public MultiplierStatData(string varName, string varNameTarget, float mult) : base(varName, false, false, new string[0])
	{
		_varNameTarget = varNameTarget;
		_mult = mult;
	}
	
	public void Multiply()
	{
		float value = Singleton<VarManager>.Instance.GetVarFloat(_varName) * _mult;
		Singleton<VarManager>.Instance.SetVarGeneric(_varNameTarget, value);
	}
}
