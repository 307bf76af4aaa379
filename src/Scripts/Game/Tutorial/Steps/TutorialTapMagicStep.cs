/*
 * A panel step that spawns a floating powerup named by powerUpName. It spawns a new one whenever
 * the powerup despawns and continues to closing only when a powerup is acquired. Manual Continue
 * calls are ignored.
 */
using UnityEngine;

public class TutorialTapMagicStep : TutorialPanelStep
{
    public string       powerUpName;
    private GameObject  _floatingPowerup;

    public TutorialTapMagicStep()
    {
    }

    /// <summary>
    /// The listeners are registered and the powerup is spawned before base.StartStep creates the
    /// panel.
    /// </summary>
    public override void StartStep()
    {
        // Listen to despawn
        EventManager.Instance.AddEventListener(GameEvent.POWERUP_DESPAWNED, _HandlePerkDespawned);

        // Listen to pickup
        EventManager.Instance.AddEventListener(GameEvent.POWERUP_ACQUIRED, _HandlePerkAquired);

        // Spawn powerup
        _SpawnPerk();

        // Call parent
        base.StartStep();
    }

    // Clean Up
    public override void CleanUp()
    {
        // Call parent
        base.CleanUp();

        // Remove floating powerup
        if(_floatingPowerup != null)
        {
            Destroy(_floatingPowerup);
        }

        // Stop listening
        if(EventManager.exists)
        {
            EventManager.Instance.RemoveEventListener(GameEvent.POWERUP_DESPAWNED, _HandlePerkDespawned);
            EventManager.Instance.RemoveEventListener(GameEvent.POWERUP_ACQUIRED, _HandlePerkAquired);
        }
    }

    /// <summary>
    /// The handler removes its own listener before continuing, so a second acquisition does not
    /// trigger Continue again.
    /// </summary>
    void _HandlePerkAquired(BaseEvent evt)
    {
        // No double
        EventManager.Instance.RemoveEventListener(GameEvent.POWERUP_ACQUIRED, _HandlePerkAquired);
        
        // Go on with the next step
        base.Continue();
    }

    void _HandlePerkDespawned(BaseEvent evt)
    {
        // The despawn listener stays until CleanUp, so each despawn spawns a new powerup and
        // overwrites _floatingPowerup with it.
        _SpawnPerk();
    }

    void _SpawnPerk()
    {
        _floatingPowerup = PowerUpManager.Instance.SpawnFloatingPowerup(PowerUpManager.Instance.GetPowerUpById(powerUpName));
        // A fixed float height for the tutorial powerup.
        _floatingPowerup.GetComponent<FloatingPowerUp>().baseY = 9;
    }

    // Can't continue
    public override void Continue()
    {
        // Not allowed
    }
}
