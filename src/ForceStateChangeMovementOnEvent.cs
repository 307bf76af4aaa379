/*
 * When the event chosen in the inspector fires, runs the StateChangeMovement entry named by label
 * on this object, optionally at once. The listener lives from Start until destroy.
 */
using UnityEngine;

public class ForceStateChangeMovementOnEvent : MonoBehaviour {
	
	public EventPicker eventName;
	public string label;
	public bool instant;
	
	// Use this for initialization
	void Start () 
	{
		Singleton<EventManager>.Instance.AddEventListener( eventName.selected, new DelegateEventHandler( _HandleEvent ) );
	}
	
	void OnDestroy()
	{
		if ( Singleton<EventManager>.exists )
		{
			Singleton<EventManager>.Instance.RemoveEventListener( eventName.selected, new DelegateEventHandler( _HandleEvent ) );
		}
	}

	void _HandleEvent( BaseEvent evt )
	{
		StateChangeMovement.MoveExternal( gameObject, label, instant );
	}
}
