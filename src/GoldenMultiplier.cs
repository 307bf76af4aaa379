/*
 * Pops up a multiplier label at a screen point and then removes itself. Setting position places
 * the object through the GUI camera, moves the label up and tilts it 16 degrees either way at
 * random. When the tilt completes, the label shrinks to nothing, and when that shrink completes,
 * the whole object is destroyed. The multiplier setter only writes the text; for example, 3
 * becomes "3X".
 */
using UnityEngine;
using System.Collections;

public class GoldenMultiplier : MonoBehaviour {
	
	Camera _topGuiCamera;

	public int multiplier
	{
		set
		{
			UILabel textLabel 	= GetComponentInChildren<UILabel>();
			textLabel.text	 	= value.ToString() + 'X';
		}
	}
		
	public Vector3 position
	{
		set
		{
			// The value is a screen point, which the GUI camera found by path converts into world
			// space.
			_topGuiCamera 			= GameObject.Find( "GUI/GuiCamera" ).GetComponent<Camera>();
			transform.position 		= _topGuiCamera.ScreenToWorldPoint( value );
			GameObject label 		= ZentaVel.FindChildByName( gameObject, "Label" );
			Vector3 labelEndPos 	= label.transform.localPosition;
			labelEndPos.y 			+= 52.15764f;
			Hashtable hash 			= iTween.Hash( "position", labelEndPos,
												   "islocal", true, 
												   "easetype", "easeOutQuad", 
												   "time", 0.28647235f );
			iTween.MoveTo( label, hash );
			transform.localRotation = Quaternion.Euler( Vector3.zero );
			Vector3 labelEndRot 	= new Vector3( 0f, 0f, 16f );
			// With integer bounds Random.Range excludes the max, so this is an even choice between
			// 0 and 1.
			if( Random.Range( 0, 2 ) == 0 )
			{
				labelEndRot 			= new Vector3( 0f, 0f, -16f );
			}
			hash 					= iTween.Hash( "rotation", labelEndRot,
												   "islocal", true, 
												   "easetype", "easeOutQuad", 
												   "time", 0.28647235f,
												   "oncomplete", "_HandleTweenComplete",
												   "oncompletetarget", gameObject );
			iTween.RotateTo( label, hash );
		}
	}
	
	void _HandleTweenComplete()
	{
		GameObject label 	= ZentaVel.FindChildByName( gameObject, "Label" );
		Hashtable hash 		= iTween.Hash( "scale", Vector3.zero, 
										   "time", 0.25f,
										   "delay", 0.12132346f,
										   "islocal", true,
										   "easetype", "easeInBack",
										   "oncomplete", "removeDone",
										   "oncompletetarget", gameObject );
		iTween.ScaleTo( label, hash );
	}
	
	void removeDone()
	{
		Destroy( gameObject );
	}
}
