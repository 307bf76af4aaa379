/*
 * A wizard step that stops the fireworks and then reports done at once.
 */
using UnityEngine;

public class TutorialStopFireworksStep : TutorialWizardStep
{

    public TutorialStopFireworksStep()
    {
    }

    public override void StartStep()
    {
        // Call parent		
        base.StartStep();
        
        // Stop fireworks
        FireworksManager.Instance.StopFireworks();
        
        // Done
        _TutorialStepDone();
    }
}
