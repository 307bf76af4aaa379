/*
 * A singleton that survives scene loads and keeps colour levels in the order they were added. It
 * looks up a named colour by level index, clamping the index into range.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorManager : Singleton<ColorManager>
{
	private List<ColorLevel> _colorLevels = new List<ColorLevel>();
	
	private void Awake()
	{		
		DontDestroyOnLoad(transform.gameObject);
	}
	
	public void AddColorLevel(ColorLevel colorLevel)	
	{
		_colorLevels.Add(colorLevel);
	}
	
	public Color GetColorForLevel(int level, string colorName)
	{
		// With 3 levels registered, level 7 reads index 2 and level -2 reads index 0. At least one
		// level must be added before any lookup.
		if (level >= _colorLevels.Count)
		{
			level = _colorLevels.Count - 1;
		}
		else if (level < 0)
		{
			level = 0;
		}
		
		return _colorLevels[level].GetColor(colorName);
	}
	
	public bool HasColorForLevel(int level, string colorName)
	{
		if (level >= _colorLevels.Count)
		{
			level = _colorLevels.Count - 1;
		}
		else if (level < 0)
		{
			level = 0;
		}
		
		return _colorLevels[level].HasColor(colorName);
	}
}
