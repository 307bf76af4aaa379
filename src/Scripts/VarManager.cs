/*
 * Keeps named, typed game variables in one registry and announces each assignment. Each VarData<T>
 * holds a current, previous and initial value, and dispatches a VarEvent<T> through the
 * EventManager singleton whenever its value is assigned, including through Reset and AddToVar.
 * VarManager stores these objects in a Hashtable keyed by name, and a var must be registered
 * before Get, Set or AddToVar can find it. The typed methods need the same T that was used at
 * registration. The Generic variants look up the stored type and convert the value, covering int,
 * float, bool and string.
 */
using System.Runtime.CompilerServices;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * Global var manager.
 * 
 * Depends on Singleton<T> and EventManager
 * 
 * USAGE:
 * - Add component to a game object.
 * - VarManager.GetVar<T>(varName) to get a var
 * - VarManager.SetVar<T>(varName, val) to set a var
 * - Add listener to a var:
	void Start ()
	{
		Singleton<EventManager>.Instance.AddListener<VarEvent<int>>(varOnEvent);
	}

	void varOnEvent (VarEvent<int> e)
	{
		if(e.varName == "n1")
		{
			Debug.Log ("n1 VAR changed " + e.val);
		}
	}
*/

// Base variable class, managed by the VarManager
public class VarData
{
	private readonly Type _type;
	public string varName;

	protected VarData(string varNameIn, Type typeIn)
	{
		varName = varNameIn;
		_type = typeIn;
	}

	public Type type
	{
		get
		{
			return _type;
		}
	}

	/// <summary>
	/// The base version returns an empty string; VarData&lt;T&gt; overrides it with the current
	/// value's text, which GetVarString returns.
	/// </summary>
	public override string ToString ()
	{
		return string.Empty;
	}

	/// <summary>
	/// Does nothing here; VarData&lt;T&gt; overrides it to assign initialValue back through the val
	/// setter.
	/// </summary>
	public virtual void Reset()
	{
	}
}

// Integer variable class
public class VarDataInt : VarData<int>
{
	public VarDataInt(string varNameIn, int initialValueIn = 0) : base(varNameIn, initialValueIn)
	{
	}
}

// Generic variable class
public class VarData<T> : VarData
{
	public T initialValue;
	/// <summary>
	/// Holds the value from before the latest assignment, and stays default(T) until val is first
	/// set.
	/// </summary>
	T _previousVal;

	T _val;
	public VarData(string varNameIn, T initialValueIn) : base(varNameIn, typeof(T))
	{
		initialValue = initialValueIn;
		// Assigns the field directly, so constructing a var records no previous value and
		// dispatches no event.
		_val = initialValue;
	}

	public T val
	{
		get
		{
			return _val;
		}
		set
		{
			// Every assignment, even of an equal value, records the old value and then dispatches
			// a VarEvent<T> carrying this object, so listeners can read both val and previousVal.
			_previousVal = _val;
			_val = value;

			Singleton<EventManager>.Instance.DispatchEvent(new VarEvent<T>(varName, this));
		}
	}

	public T previousVal
	{
		get
		{
			return _previousVal;
		}
	}

	public override void Reset()
	{
		// Goes through the setter, so a reset also updates previousVal and fires a change event.
		val = initialValue;
	}

	/// <summary>
	/// Only int and float vars change; for any other type nothing is assigned and no event fires.
	/// diff is unboxed to the var's own type, so it must be that type. Example: an int val of 3
	/// with a diff of 2 becomes 5.
	/// </summary>
	public void AddToVar<VAR_T>(VAR_T diff)
	{
		if(type == typeof(int))
		{
			val = (T)(object)((int)(object)val + (int)(object)diff);
		}

		if(type == typeof(float))
		{
			val = (T)(object)((float)(object)val + (float)(object)diff);
		}
	}

	public override string ToString ()
	{
		return val.ToString();
	}
}

public class VarManager : Singleton<VarManager>
{
	/// <summary>
	/// Maps each var name to its VarData object; the Hashtable indexer yields null for a missing
	/// name, which the lookups below rely on.
	/// </summary>
	Hashtable _vars = new Hashtable();

	void Start()
	{
		// Keeps the manager and its registered vars alive across scene loads.
		DontDestroyOnLoad(transform.gameObject);
	}

	public void RegisterVar<T>(VarData<T> varData)
	{
		// A name that is already present is ignored, so the first registration keeps its object
		// and initial value.
		if(!_vars.ContainsKey(varData.varName))
		{
			_vars.Add(varData.varName, varData);
		}
	}

	public T GetVar<T>(string varName)
	{
		// The as cast yields null both for an unknown name and for a var registered under a
		// different T; the ContainsKey check below tells the two cases apart.
		VarData<T> varData = _vars[varName] as VarData<T>;

		if(varData != null)
		{
			return varData.val;
		}

		if(_vars.ContainsKey(varName))
		{
			// This is most likely due to the wrong genric type being called with GetVar<T>
			throw new UnityException("VarManager.GetVar: Likely wrong var type requested for var: " + varName);
		}

		throw new UnityException("VarManager.GetVar: Unknown var name: " + varName);
	}

	public object GetVarGeneric(string varName)
	{
		// GetType logs a warning and returns null for an unknown name, which makes this method
		// return null; stored types other than the four below also give null.
		Type t = GetType(varName);

		if(t == typeof(int))
		{
			return GetVar<int>(varName);
		}
		else if(t == typeof(float))
		{
			return GetVar<float>(varName);
		}
		else if(t == typeof(bool))
		{
			return GetVar<bool>(varName);
		}
		else if(t == typeof(string))
		{
			return GetVar<string>(varName);
		}

		return null;
	}

	public void SetVar<T>(string varName, T val)
	{
		VarData<T> varData = _vars[varName] as VarData<T>;

		if(varData != null)
		{
			varData.val = val;
		}
		else
		{
			Debug.LogWarning("VarManager.SetVar: Unknown var name: " + varName);
		}
	}

	public void SetVarGeneric(string varName, object val)
	{
		Type t = GetType(varName);

		// Converts the incoming object to the stored type, so the string "5" becomes the int 5 for
		// an int var; an unknown name or any other type sets nothing.
		if(t == typeof(int))
		{
			SetVar<int>(varName, Convert.ToInt32(val));
		}
		else if(t == typeof(float))
		{
			SetVar<float>(varName, Convert.ToSingle(val));
		}
		else if(t == typeof(bool))
		{
			SetVar<bool>(varName, Convert.ToBoolean(val));
		}
		else if(t == typeof(string))
		{
			SetVar<string>(varName, Convert.ToString(val));
		}
	}

	public void AddToVar<T>(string varName, T diff)
	{
		// T must match the type used at registration, or the cast gives null and only a warning is
		// logged.
		VarData<T> varData = _vars[varName] as VarData<T>;

		if(varData != null)
		{
			varData.AddToVar<T>(diff);
		}
		else
		{
			Debug.LogWarning("VarManager.AddToVar: Unknown var name: " + varName);
		}
	}

	public void AddToVarGeneric(string varName, object val)
	{
		Type t = GetType(varName);

		// The bool and string branches reach VarData<T>.AddToVar, which changes only int and float
		// vars, so those branches leave the value as it is.
		if(t == typeof(int))
		{
			AddToVar<int>(varName, Convert.ToInt32(val));
		}
		else if(t == typeof(float))
		{
			AddToVar<float>(varName, Convert.ToSingle(val));
		}
		else if(t == typeof(bool))
		{
			AddToVar<bool>(varName, Convert.ToBoolean(val));
		}
		else if(t == typeof(string))
		{
			AddToVar<string>(varName, Convert.ToString(val));
		}
	}

	public Type GetType(string varName)
	{
		VarData varData = _vars[varName] as VarData;

		if(varData != null)
		{
			return varData.type;
		}

		Debug.LogWarning("VarManager.GetType: Unknown var name: " + varName);
		return null;
	}

	public string GetVarString(string varName)
	{
		VarData varData = _vars[varName] as VarData;
		return varData.ToString();
	}

	public float GetVarFloat(string varName)
	{
		VarData varData = _vars[varName] as VarData;

		// int values are widened to float, so 7 becomes 7f; any other stored type yields 0.
		if(varData.type == typeof(int))
		{
			return GetVar <int>(varName);
		}
		else if(varData.type == typeof(float))
		{
			return GetVar<float>(varName);
		}

		return 0;
	}

	public bool HasVar(string varName)
	{
		// True only when the name is registered, since the indexer gives null for missing keys.
		return _vars[varName] != null;
	}

	public void ResetVar(string varName)
	{
		VarData varData = _vars[varName] as VarData;

		if(varData != null)
		{
			varData.Reset();
		}
		else
		{
			Debug.LogWarning("VarManager.ResetVar: Unknown var name: " + varName);
		}
	}

	public void Reset(List<string> excludedVarNames = null)
	{
		// Resets each registered var except names in excludedVarNames, firing each one's change
		// event; a null list excludes nothing.
		foreach(string varName in _vars.Keys)
		{
			if(excludedVarNames == null || !excludedVarNames.Contains(varName))
			{
				ResetVar(varName);
			}
		}
	}

	public void OnApplicationQuit()
	{
		// Drops all registered vars when the application quits.
		_vars.Clear();
	}
}
