using UnityEngine;

public class TutorialRemoveDottedLineStep : TutorialPlaceBrickStep
{

    public TutorialRemoveDottedLineStep()
    {
    }

    // Start tutorial step 
    public override void StartStep()
    {
        base.StartStep();
    }

    // Clean Up
    public override void CleanUp()
    {
        // Call parent		
        base.CleanUp();
        
        // Remove dotted line
        GameObject dottedLine = GameObject.Find("dottedLine");
        // The line is found by the name TutorialShowDottedLineStep gave it. If it is already gone,
        // nothing happens.
        if(dottedLine != null)
        {
            Destroy(dottedLine);
        }
    }
}
