using UnityEngine;

/// <summary>
/// Shows the flags and health line when the panel opens. The empty speech override suppresses both
/// the custom and neutral speech events.
/// </summary>
public class TutorialShowHealthStep : TutorialPanelStep
{

    public TutorialShowHealthStep()
    {
    }

    // Panel open, add pop event
    protected override void _OnPanelOpen()
    {
        // Call parent
        base._OnPanelOpen();

        StateChangeMovement.MoveExternal(GameObject.Find("Flags"), "Show", false);

        // Show  health line
        EventManager.Instance.DispatchEvent(new EffectEvent(EffectEvent.TUTORIAL_SHOW_HEALTH, null));
    }

    // Do not show intriduction event
    protected override void _DispatchTeacherSpeechEvent()
    {
    }

}
