/*
 * A panel step that also places the tutorial dotted line at a fixed world position.
 */
using UnityEngine;

public class TutorialShowDottedLineStep : TutorialPanelStep
{
    public TutorialShowDottedLineStep()
    {
    }

    // Start tutorial step 
    public override void StartStep()
    {
        // Call parent
        base.StartStep();
        
        // Create dotted line
        GameObject dottedLine = ResourceManager.Instance.InstantiateByName("TUTORIAL_DOTTED_LINE", new Vector3(3.5f, 10, 5));
                   // The fixed name lets TutorialRemoveDottedLineStep find and destroy it with
                   // GameObject.Find.
                   dottedLine.name = "dottedLine";
    }
}
