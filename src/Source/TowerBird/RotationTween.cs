/*
 * Spins this object endlessly about z, one full turn every _rotationTime seconds, clockwise when
 * rotateClockwise is set.
 */
using UnityEngine;
using System.Collections;

public class RotationTween : MonoBehaviour
{
	public bool rotateClockwise;
	
	private float _rotationTime = 4f;
	
	void Start()
	{
		Vector3 amount;
		if (rotateClockwise)
		{
			amount = new Vector3(0, 0, -1);	
		}
		else
		{
			amount = new Vector3(0, 0, 1);	
		}
		
		Hashtable args = new Hashtable();
		args.Add("amount", amount);
		args.Add("time", _rotationTime);
		args.Add("easetype", "linear");
		args.Add("looptype", "loop");
		iTween.RotateBy(gameObject, args);
	}
	
	/// <summary>
	/// Start reads this only once, so it must be set before Start runs to have any effect.
	/// </summary>
	public float rotationTime { set { _rotationTime = value; } }
}
