/// <summary>
/// Tutorial step that moves the wizard out, lets one brick be played, then brings the wizard back.
/// updateYPosition is cleared before the base StartStep and set again once the move-out finishes.
/// At that point brick-dropped and brick-discarded listeners are added and spawning resumes. The
/// first of either event removes both listeners and moves the wizard in. On arrival spawning
/// pauses, any current brick is removed, and the step reports done. CleanUp removes the same
/// listeners.
/// </summary>
public class TutorialWaitForFallenBrickStep : TutorialWizardMoveStep
{
	#region Public Methods

	public TutorialWaitForFallenBrickStep() : base()
	{

	}

	public override void StartStep()
	{
		updateYPosition = false;
		base.StartStep ();
		_MoveWizardOut ("_HandleWaitForFallenBrickStepWizardMoveOutComplete");
	}

	public override void CleanUp()
	{
		if (Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_DROPPED, _HandleBrickDropped);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_DISCARDED, _HandleBrickDropped);
		}
	}
	#endregion

	#region Private Methods
	private void _HandleWaitForFallenBrickStepWizardMoveOutComplete ()
	{
		updateYPosition = true;
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_DROPPED,  _HandleBrickDropped);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_DISCARDED,  _HandleBrickDropped);
		Singleton<BrickManager>.Instance.ResumeSpawn ();
	}

	private void _HandleBrickDropped(BaseEvent evt)
	{
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_DROPPED, _HandleBrickDropped);
		Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_DISCARDED, _HandleBrickDropped);
		_MoveWizardIn ("_HandleWaitForFallenBrickStepWizardMoveInComplete");
	}

	private void _HandleWaitForFallenBrickStepWizardMoveInComplete ()
	{
		Singleton<BrickManager>.Instance.PauseSpawn ();
		Brick currentBrick = Singleton<BrickManager>.Instance.currentBrick;
		if (currentBrick != null)
		{
			Singleton<BrickManager>.Instance.RemoveBrick(currentBrick);
		}
		_TutorialStepDone ();
	}
	#endregion
}
