using UnityEngine;

public class TutorialMoveBrickStep : TutorialPanelStep
{
    /// <summary>
    /// Minimum x change per frame, in world units, that counts as a move. Drifts of 0.1 or less are
    /// ignored.
    /// </summary>
    const float _MOVEMENT_THRESHOLD = 0.1f;

    bool    _done;
    Brick   _brick;
    float   _currentX;
    bool    _movedLeft;
    bool    _movedRight;

    public TutorialMoveBrickStep()
    {
    }

    // Start tutorial step 
    public override void StartStep()
    {
        base.StartStep();
        
        _done       = false;
        _movedLeft  = false;
        _movedRight = false;
        _brick      = BrickManager.Instance.currentBrick;
    }

    protected override void _OnPanelOpen()
    {
        // Call parent (base)
        base._OnPanelOpen();

        // Allow brick moving and store x position
        _brick.controllableWhileFloating = true;
        _currentX = _brick.transform.position.x;
     }

    // Update step
    public override void UpdateStep()
    {
        // Not if mset inactive
        if(!_open)
        {
            // _currentX is only set when the panel opens, so nothing is tracked before that.
            return;
        }

        // Get movement delta
        float movementDelta = _brick.transform.position.x - _currentX;
        
        // The delta is measured from the previous frame, not from the start. A frame moving left
        // by 0.05 records nothing, and because of the else-if at most one direction is recorded
        // per frame.
        if(!_movedLeft && movementDelta < -_MOVEMENT_THRESHOLD)
        {
            _movedLeft = true;
        }
        else if(!_movedRight && movementDelta > _MOVEMENT_THRESHOLD)
        {
            _movedRight = true;
        }

        // Store new x position
        _currentX = _brick.transform.position.x;
        
        // Done?
        if(!_done && _movedLeft && _movedRight)
        {
            // _done stops base.Continue from being called again on later frames.
            _done = true;
            
            base.Continue();
        }
    }

    // Can't continue
    public override void Continue()
    {
        // Not allowed
    }
}
