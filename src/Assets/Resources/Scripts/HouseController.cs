/*
 * Base class for houses. StartGame and StopGame set _started for subclasses to read, and
 * destroying the object calls the overridable _Cleanup.
 */
using UnityEngine;

public class HouseController : MonoBehaviour
{
	protected bool _started;
	
	public virtual void Init()
	{
	}
	
	void OnDestroy()
	{
		_Cleanup();
	}
	
	protected virtual void _Cleanup()
	{
	}
	
	public virtual void StartGame()
	{
		_started = true;
	}
	
	public virtual void StopGame()
	{
		_started = false;
	}
	
	public virtual void Reset()
	{
	}
}
