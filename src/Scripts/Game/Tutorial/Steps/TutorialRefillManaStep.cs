/*
 * A panel step that, after creating its panel, sets Mana to the current MaxMana value.
 */
using UnityEngine;

public class TutorialRefillManaStep : TutorialPanelStep
{

    public TutorialRefillManaStep()
    {
    }

    // Start tutorial step 
    public override void StartStep()
    {
        // Refill mana
        base.StartStep();
        VarManager.Instance.SetVar<int>("Mana", VarManager.Instance.GetVar<int>("MaxMana"));
    }
}
