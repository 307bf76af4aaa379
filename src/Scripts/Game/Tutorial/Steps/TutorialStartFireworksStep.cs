/*
 * A wizard step that starts the fireworks and then reports done at once.
 */
using UnityEngine;

public class TutorialStartFireworksStep : TutorialWizardStep
{

    public TutorialStartFireworksStep()
    {
    }

    public override void StartStep()
    {
        // Call parent		
        base.StartStep();

        // Start fireworks
        FireworksManager.Instance.StartFireworks();

        // Done
        _TutorialStepDone();
    }
}
