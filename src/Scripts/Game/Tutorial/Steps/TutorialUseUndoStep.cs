using UnityEngine;

public class TutorialUseUndoStep : TutorialPanelStep
{
    public TutorialUseUndoStep()
    {
    }
	
    // Start tutorial step
    public override void StartStep()
    {
        // Call parent
        base.StartStep();

        // Listen to constrct mode (undo button)
        EventManager.Instance.AddEventListener(GameEvent.UNDO_USED, _HandleUndoUsed);
        
        // Show undo button after a small delay
        Invoke("_ShowUndo", 0.5f);
    }

    // Show Undo
    void _ShowUndo()
    {
        // Runs 0.5 s after start and reveals the boost buttons, the mana meter and the undo
        // button.
        StateChangeMovement.MoveExternal(GameObject.Find("BoostButtons"), "Show", false);
        StateChangeMovement.MoveExternal(GameObject.Find("ManaMeterContainer"), "Show", false);        
        EventManager.Instance.DispatchEvent(new EffectEvent(EffectEvent.TUTORIAL_SHOW_UNDO_BUTTON, null));
    }

    // Clean Up
    public override void CleanUp()
    {
        // Call parent		
        base.CleanUp();

        // Stop listening
        if(EventManager.exists)
        {
            EventManager.Instance.RemoveEventListener(GameEvent.UNDO_USED, _HandleUndoUsed);
        }
    }

    /// <summary>
    /// Unsubscribes first, so further undos during the delay schedule no extra continue.
    /// </summary>
    void _HandleUndoUsed(BaseEvent evt)
    {
        // Stop listening
        EventManager.Instance.RemoveEventListener(GameEvent.UNDO_USED, _HandleUndoUsed);

        // The panel closes 0.75 s after the undo.
        Invoke("_DoContinue", 0.75f);
    }

    void _DoContinue()
    {
        base.Continue();
    }
    
    // Can't continue
    public override void Continue()
    {
        // Wait for user to use undo;        
    }
}
