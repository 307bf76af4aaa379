/*
 * Tutorial step base that carries the wizard object for subclasses.
 */
using UnityEngine;

public class TutorialWizardStep : TutorialStep
{
	public GameObject wizardObject;

	#region Public Methods

	public TutorialWizardStep() : base()
	{

	}


	#endregion
}
