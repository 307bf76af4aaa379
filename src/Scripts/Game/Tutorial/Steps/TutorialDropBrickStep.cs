using UnityEngine;

public class TutorialDropBrickStep : TutorialPanelStep
{
    private bool _done;

    public TutorialDropBrickStep()
    {
    }

    // Start tutorial step 
    public override void StartStep()
    {
        // Spawning is paused here, and this step never resumes it.
        base.StartStep();
        
        // Pause any spawning
        BrickManager.Instance.PauseSpawn();
    }

    // Panel open, add pop event
    protected override void _OnPanelOpen()
    {
        base._OnPanelOpen();

        // Get brick
        Brick brick = BrickManager.Instance.currentBrick;
        
        if(brick.moveDown == true)
        {
            // If the brick is already moving down, the event has passed, so the step proceeds at
            // once. The handler's optional parameter allows this direct call.
            _HandleMoveDownStarted();
        }
        else
        {
            // Wait for start move down event
            EventManager.Instance.AddEventListener(GameEvent.MOVE_DOWN_STARTED, _HandleMoveDownStarted);
        }

        // Allow moving down
        brick.allowMoveDown = true;
    }

    // Clean Up
    public override void CleanUp()
    {
        // The listener is only removed while the event manager still exists.
        base.CleanUp();

        if(EventManager.exists)
        {
            EventManager.Instance.RemoveEventListener(GameEvent.MOVE_DOWN_STARTED, _HandleMoveDownStarted);
        }
    }

    // Start moving down
    void _HandleMoveDownStarted(BaseEvent evt = null)
    {
        // And stop the floating
        Brick brick = BrickManager.Instance.currentBrick;
              // Stops floating, then closes the panel through the base Continue, since this
              // class's own Continue does nothing.
              brick.floating = false;

        // Go on with the next step
        base.Continue();
    }

    // Can't continue
    public override void Continue()
    {
        // Not allowed
    }
}
