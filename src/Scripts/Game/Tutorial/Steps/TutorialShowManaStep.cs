/*
 * A panel step that, half a second after starting, plays the Show movement on ManaMeterContainer
 * and dispatches the undo-button event.
 */
using UnityEngine;

public class TutorialShowManaStep : TutorialPanelStep
{

    public TutorialShowManaStep()
    {
    }
    
    public override void StartStep()
    {
        base.StartStep();
        
        // Show mana after some delay
        Invoke("_ShowMana", 0.5f);
    }

    // Show mana
    void _ShowMana()
    {
        // Looked up by name when called, so the object must exist by then.
        StateChangeMovement.MoveExternal(GameObject.Find("ManaMeterContainer"), "Show", false);        

        // Show undo button
        EventManager.Instance.DispatchEvent(new EffectEvent(EffectEvent.TUTORIAL_SHOW_UNDO_BUTTON, null));
    }

}
