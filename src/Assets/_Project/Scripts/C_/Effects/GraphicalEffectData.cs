/*
 * Effect data limited to graphical effects, passing both arguments unchanged to the base.
 */
using UnityEngine;

public class GraphicalEffectData<T> : EffectData<T> where T : GraphicalEffect
{
	public GraphicalEffectData(string[] targetNamesIn = null, bool overrideCurrentEffectIn = false) : base(targetNamesIn, overrideCurrentEffectIn)
	{
	}
}
