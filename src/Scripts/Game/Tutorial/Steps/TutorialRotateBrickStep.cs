using UnityEngine;

public class TutorialRotateBrickStep : TutorialPanelStep
{
    private bool    _done;
    /// <summary>
    /// Until the panel opens, Rotates minus int.MaxValue stays negative for non-negative counts, so
    /// rotations made earlier never count.
    /// </summary>
    private int     _startRotations     = int.MaxValue;
    private static int   _STEPS_REQUIRED    = 2;

    public TutorialRotateBrickStep()
    {
    }

    // Start tutorial step 
    public override void StartStep()
    {
        base.StartStep();
        _done = false;
    }

    // Called when open
    protected override void _OnPanelOpen()
    {
        // Call parent
        base._OnPanelOpen();

        // Store start rotations
        _startRotations = VarManager.Instance.GetVar<int>("Rotates");

        // Allow rotation
        VarManager.Instance.SetVar<int>("RotationAllowed", 1);
    }

    public override void UpdateStep()
    {
        // Check for rotation delta
        if(!_done && VarManager.Instance.GetVar<int>("Rotates") - _startRotations >= _STEPS_REQUIRED)
        {
            _done = true;            
            base.Continue();
        }
    }

    public override void Continue()
    {
        // Block continue manually
    }
}
