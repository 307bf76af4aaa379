using UnityEngine;

public class TutorialUsePowerupStep : TutorialPanelStep
{
    public TutorialUsePowerupStep()
    {
    }
	
    // Start tutorial step
    public override void StartStep()
    {
        // Call parent
        base.StartStep();
        
        // If power ups are hidden because of being locked, we skip this step
        if(PowerUpManager.Instance.powerUpButtonsAvailable == true)
        {
           // Listen to power up used event
            EventManager.Instance.AddEventListener(GameEvent.POWERUP_USED, _HandlePowerupUsed);
        }
        else
        {
            // Without powerup buttons, the step continues at once and closes the panel right after
            // it was created.
            _HandlePowerupUsed(null);
        }
    }

    // Clean Up
    public override void CleanUp()
    {
        // Call parent		
        base.CleanUp();

        // Stop listening
        if(EventManager.exists)
        {
            EventManager.Instance.RemoveEventListener(GameEvent.POWERUP_USED, _HandlePowerupUsed);
        }
    }

    /// <summary>
    /// Also runs when called directly with a null event.
    /// </summary>
    void _HandlePowerupUsed(BaseEvent evt)
    {
        // No double
        EventManager.Instance.RemoveEventListener(GameEvent.POWERUP_USED, _HandlePowerupUsed);
        
        // Go on with the next step
        base.Continue();
    }

    // Can't continue
    public override void Continue()
    {
        // Not allowed
    }
}
