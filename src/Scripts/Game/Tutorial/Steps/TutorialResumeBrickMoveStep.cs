/*
 * Releases the current brick, if there is one, so it can move down and stops floating, and then
 * finishes inside StartStep.
 */
using UnityEngine;

public class TutorialResumeBrickMoveStep : TutorialStep
{

    public TutorialResumeBrickMoveStep()
    {
    }

    // Start tutorial step 
    public override void StartStep()
    {
        Brick brick   = BrickManager.Instance.currentBrick;
        
        // Start brick moving
        if(brick != null)
        {
            brick.allowMoveDown = true;    
            brick.floating = false;
        }
    
        // Reported even when there is no brick, so this step never waits.
        _TutorialStepDone();
    }
}
