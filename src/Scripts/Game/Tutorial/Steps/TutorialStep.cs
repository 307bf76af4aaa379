using UnityEngine;

/// <summary>
/// Base step: StartStep, UpdateStep, Continue and CleanUp are overridable hooks, and completion is
/// reported through OnTutorialStepDone.
/// </summary>
public class TutorialStep : MonoBehaviour {
	public delegate void TutorialStepHandler(TutorialStep tutorialPanel);
	public event TutorialStepHandler OnTutorialStepDone;

    public TutorialStep()
	{
	}

	// Start tutorial step 
	public virtual void StartStep()
	{
	}

	// Update tutorial step (helpful in tracking some event or value)
	public virtual void UpdateStep()
	{
	}

	// Set panel done after user click
	public virtual void Continue()
	{
	}

	// Clean Up
	public virtual void CleanUp()
	{
	}

    // Step done
    protected void _TutorialStepDone()
    {
        // With no subscriber, completion is not reported.
        if(OnTutorialStepDone != null)
        {
            OnTutorialStepDone(this);
        }
    }
}
