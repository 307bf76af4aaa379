/*
 * Waits for the current brick to be used. The first BRICK_PLACED, BRICK_DROPPED or BRICK_DISCARDED
 * event reports the step done, and so does finding no current brick.
 */
using UnityEngine;

public class TutorialPlaceBrickStep : TutorialStep
{
    private bool _firstBrickUsed;

    public TutorialPlaceBrickStep()
    {
    }

    public override void StartStep()
    {
        base.StartStep();
        
        // With no current brick the step finishes at once and registers no listeners.
        if(BrickManager.Instance.currentBrick == null)
        {
            _TutorialStepDone();
        }
        else
        {
            // Listen to place events
            EventManager.Instance.AddEventListener(GameEvent.BRICK_PLACED, _HandleFirstBrickUsed);
            EventManager.Instance.AddEventListener(GameEvent.BRICK_DROPPED, _HandleFirstBrickUsed);
            EventManager.Instance.AddEventListener(GameEvent.BRICK_DISCARDED, _HandleFirstBrickUsed);
        }
    }

    // Clean Up
    public override void CleanUp()
    {
        base.CleanUp();
        
        // Listeners are removed only while the EventManager exists.
        if(EventManager.exists)
        {
            EventManager.Instance.RemoveEventListener(GameEvent.BRICK_PLACED, _HandleFirstBrickUsed);
            EventManager.Instance.RemoveEventListener(GameEvent.BRICK_DROPPED, _HandleFirstBrickUsed);
            EventManager.Instance.RemoveEventListener(GameEvent.BRICK_DISCARDED, _HandleFirstBrickUsed);
        }
    }

    /// <summary>
    /// Checked on every update.
    /// </summary>
    public override void UpdateStep ()
    {
        // Check circumstances where all floating bricks are removed (for instance with KILL powerups)
        if(BrickManager.Instance.currentBrick == null)
        {
            _TutorialStepDone();
        }
    }

    void _HandleFirstBrickUsed(BaseEvent evt)
    {
        // All three events share this handler, so the flag lets only the first one report the step
        // done.
        if(!_firstBrickUsed)
        {
            _firstBrickUsed = true;
            _TutorialStepDone();
        }
    }
}
