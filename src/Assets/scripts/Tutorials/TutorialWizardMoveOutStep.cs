/// <summary>
/// Step that waits half a second, slides the wizard out, then resumes brick spawning and reports
/// done when the move completes.
/// </summary>
public class TutorialWizardMoveOutStep : TutorialWizardMoveStep
{
	#region Public Methods

	public TutorialWizardMoveOutStep() : base()
	{

	}

	public override void StartStep ()
	{
		base.StartStep();
		Invoke("_DoMoveOut", 0.5f);
	}

	#endregion

	#region Private Methods

	private void _DoMoveOut()
	{
		_MoveWizardOut("_HandleWizardMoveOutComplete");
	}

	private void _HandleWizardMoveOutComplete ()
	{
		Singleton<BrickManager>.Instance.ResumeSpawn();
		_TutorialStepDone ();
	}
	#endregion
}
