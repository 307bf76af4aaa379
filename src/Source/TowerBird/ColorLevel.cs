/*
 * Holds one tower level's colours keyed by name. Adding an existing name replaces its colour, and
 * GetColor on an unknown name throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorLevel : DataItem
{
	private Dictionary<string, Color> _colors;
	
	public ColorLevel(string towerLevelIn) : base(towerLevelIn)
	{
		_colors = new Dictionary<string, Color>();
	}
	
	public void AddColor(string colorName, Color color)
	{
		_colors[colorName] = color;
	}
	
	public bool HasColor(string colorName)
	{
		return _colors.ContainsKey(colorName);
	}
	
	public Color GetColor(string colorName)
	{
		return _colors[colorName];
	}
}
