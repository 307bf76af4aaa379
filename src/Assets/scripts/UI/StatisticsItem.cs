/*
 * A statistics menu row for one var. GetName looks up the var's name as a language id.
 * GetDescription reads the var as a float through the overridable _GetValue, then writes it with
 * the formatter, or rounded down when there is none.
 */
using UnityEngine;

// A row of the statistics menu: the name of a var (from the language) and its value.
public class StatisticsItem : MenuDataItem
{
	private string _varName;
	private TimeFormatter _formatter;
	private bool _useLightBackground;
	
	public StatisticsItem(string varNameIn, string resourceNameIn, TimeFormatter formatterIn, bool useLightBackgroundIn) : base(resourceNameIn)
	{
		_varName = varNameIn;
		_formatter = formatterIn;
		_useLightBackground = useLightBackgroundIn;
	}
	
	public string varName { get { return _varName; } }
	
	public bool useLightBackground { get { return _useLightBackground; } }
	
	public string GetName()
	{
		return Singleton<LanguageManager>.Instance.GetById(_varName);
	}
	
	public string GetDescription()
	{
		float value = _GetValue();
		
		if (_formatter != null)
			return _formatter.Format(value);
		
		// Without a formatter, 12.9 shows as 12 and -0.5 as -1.
		return Mathf.FloorToInt(value).ToString();
	}
	
	protected virtual float _GetValue()
	{
		return Singleton<VarManager>.Instance.GetVarFloat(_varName);
	}
}
