/*
 * Step that slides the wizard in on start and reports done when that move completes.
 */
using UnityEngine;

public class TutorialWizardMoveInStep : TutorialWizardMoveStep
{
	#region Public Methods

	public TutorialWizardMoveInStep() : base()
	{

	}

	public override void StartStep ()
	{
		base.StartStep();
		_MoveWizardIn("_HandleWizardMoveInComplete");
	}
	
	#endregion

	#region Private Methods

	private void _HandleWizardMoveInComplete ()
	{
		_TutorialStepDone ();
	}
	#endregion
}
