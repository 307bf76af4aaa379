/*
 * Component with empty Start and Update; it has no behavior.
 */
using UnityEngine;

public class TutorialWizardPositioner : MonoBehaviour
{
	#region Unity Methods

	private void Start ()
	{

	}

	private void Update ()
	{

	}
	#endregion
}
