using UnityEngine;

// A row of the statistics menu that shows the sum of two vars.
public class StatisticsAdditionItem : StatisticsItem
{
	private string _addVarName;
	
	public StatisticsAdditionItem(string varNameIn, string addVarNameIn, string resourceNameIn, TimeFormatter formatterIn, bool useLightBackgroundIn) : base(varNameIn, resourceNameIn, formatterIn, useLightBackgroundIn)
	{
		_addVarName = addVarNameIn;
	}
	
	protected override float _GetValue()
	{
		return base._GetValue() + Singleton<VarManager>.Instance.GetVarFloat(_addVarName);
	}
}
