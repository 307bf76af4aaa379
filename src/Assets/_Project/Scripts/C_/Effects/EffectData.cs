/*
 * Describes an effect to build later. The base class holds target names and an override flag, and
 * its CreateEffect returns null. EffectData<T> instead adds a T component to the given GameObject
 * and passes it through the _InitEffect hook before returning it.
 */
using UnityEngine;

public class EffectData
{
	public EffectData(string[] targetNamesIn = null, bool overrideCurrentEffectIn = false)
	{
		_targetNames = targetNamesIn;
		_overrideCurrentEffect = overrideCurrentEffectIn;
	}

	// Properties
	
	public string[] targetNames { get { return _targetNames; } }

	public bool overrideCurrentEffect { get { return _overrideCurrentEffect; } }
	
	// Methods

	public virtual Effect CreateEffect(GameObject parent)
	{
		return null;
	}
	
	protected virtual void _InitEffect(Effect effect)
	{
	}
	
	// Member vars
	
	protected string[] _targetNames;
	protected bool _overrideCurrentEffect;
}

public class EffectData<T> : EffectData where T : Effect
{
	public EffectData(string[] targetNamesIn = null, bool overrideCurrentEffectIn = false) : base(targetNamesIn, overrideCurrentEffectIn)
	{
	}
	
	// Methods

	public override Effect CreateEffect(GameObject parent)
	{
		// AddComponent attaches a new T to parent, and _InitEffect runs on it before the caller
		// receives it.
		Effect effect = (Effect)parent.AddComponent<T>();
		_InitEffect(effect);

		return effect;
	}
}
