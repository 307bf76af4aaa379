using UnityEngine;
using System.Collections.Generic;

// The statistics of one var: the var itself (its value in the current round) and the vars named after it
// with a suffix ("_MaxInGame", "_MaxOverall", "_NewMaxOverall", "_Total"), all floats.
// Split per world or per world level, each is kept once more under the world's or level's id as prefix
// ("WORLD_1Score_MaxOverall", "WORLD_1_1GamesPlayed_Total"); a change goes to the current world and level too.
public class StatData
{
	protected string _varName;
	private bool _splitPerWorld;
	private bool _splitPerLevel;
	
	public StatData(string varNameIn, bool splitPerWorldIn, bool splitPerLevelIn, string[] suffixesIn)
	{
		_varName = varNameIn;
		_splitPerWorld = splitPerWorldIn;
		_splitPerLevel = splitPerLevelIn;
		
		foreach (string prefix in _GetAllPrefixes())
		{
			_RegisterVar(prefix + _varName, false);
			
			foreach (string suffix in suffixesIn)
			{
				_RegisterVar(prefix + _varName + suffix, suffix == StatName._MAX_OVERALL || suffix == StatName._TOTAL);
			}
		}
	}
	
	public float GetStatValue(string suffix)
	{
		return Singleton<VarManager>.Instance.GetVarFloat(_varName + suffix);
	}
	
	public void SetStatValue(float value)
	{
		SetStatValue(string.Empty, value);
	}
	
	public void SetStatValue(string suffix, float value)
	{
		foreach (string prefix in _GetCurrentPrefixes())
		{
			Singleton<VarManager>.Instance.SetVarGeneric(prefix + _varName + suffix, value);
		}
	}
	
	public void AddToStatValue(float value)
	{
		AddToStatValue(string.Empty, value);
	}
	
	public void AddToStatValue(string suffix, float value)
	{
		foreach (string prefix in _GetCurrentPrefixes())
		{
			Singleton<VarManager>.Instance.AddToVarGeneric(prefix + _varName + suffix, value);
		}
	}
	
	// At the end of a round: the value under suffix becomes the best overall if it beats it
	// (and then also the new best of this round), and is added to the total if addToTotal.
	public void UpdateMaxValue(string suffix, bool addToTotal)
	{
		foreach (string prefix in _GetCurrentPrefixes())
		{
			string name = prefix + _varName;
			float value = Singleton<VarManager>.Instance.GetVarFloat(name + suffix);
			
			if (value > Singleton<VarManager>.Instance.GetVarFloat(name + StatName._MAX_OVERALL))
			{
				Singleton<VarManager>.Instance.SetVarGeneric(name + StatName._MAX_OVERALL, value);
				Singleton<VarManager>.Instance.SetVarGeneric(name + StatName._NEW_MAX_OVERALL, value);
			}
			
			if (addToTotal)
			{
				Singleton<VarManager>.Instance.AddToVarGeneric(name + StatName._TOTAL, value);
			}
		}
	}
	
	private void _RegisterVar(string name, bool save)
	{
		Singleton<VarManager>.Instance.RegisterVar<float>(new VarData<float>(name, 0f));
		
		if (save)
		{
			Singleton<SaveDataManager>.Instance.RegisterVar(name);
		}
	}
	
	// every prefix: overall, each world, each world level (named WORLD_n_m as in InitWorldsCommand)
	private List<string> _GetAllPrefixes()
	{
		List<string> prefixes = new List<string>();
		prefixes.Add(string.Empty);
		
		if (_splitPerWorld || _splitPerLevel)
		{
			foreach (string worldName in Singleton<WorldManager>.Instance.worldNames)
			{
				if (_splitPerWorld)
					prefixes.Add(worldName);
				
				if (_splitPerLevel)
				{
					int levelCount = Singleton<WorldManager>.Instance.GetWorldByName(worldName).levelCount;
					for (int i = 1; i <= levelCount; i++)
						prefixes.Add(worldName + "_" + i);
				}
			}
		}
		
		return prefixes;
	}
	
	// the prefixes a change goes to now: overall, the current world, its current level
	private List<string> _GetCurrentPrefixes()
	{
		List<string> prefixes = new List<string>();
		prefixes.Add(string.Empty);
		
		if (_splitPerWorld || _splitPerLevel)
		{
			World world = Singleton<WorldManager>.Instance.currentWorld;
			
			if (world != null)
			{
				if (_splitPerWorld)
					prefixes.Add(world.id);
				
				if (_splitPerLevel && world.currentLevel != null)
					prefixes.Add(world.currentLevel.id);
			}
		}
		
		return prefixes;
	}
}
