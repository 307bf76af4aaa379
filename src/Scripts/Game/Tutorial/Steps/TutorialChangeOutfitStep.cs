/*
 * Runs a timed wizard sequence. StartStep dispatches the start-change event and poses the wizard.
 * After 2 seconds the wizard casts. Then 0.3 seconds later the brick-spawn and stop-change events
 * fire, lightning runs from the wizard's cast effects container to CharacterContainer, a POOF
 * appears, and each outfit, mask or hat that was set is written to its selected variable. A
 * further 0.3 seconds later the lightning is removed and the step reports done, about 2.6 seconds
 * after it started.
 */
using UnityEngine;

public class TutorialChangeOutfitStep : TutorialWizardStep
{
    GameObject  lightningObject;
    protected string      _outfit;
    protected string      _hat;
    protected string      _mask;
    GameObject  _character;

    public TutorialChangeOutfitStep()
    {
    }
    
    public override void StartStep()
    {
        base.StartStep();
        
        // Start change outfit
        EventManager.Instance.DispatchEvent(new EffectEvent(EffectEvent.START_CHANGE_OUTFIT, null));

        // Animate wizard
        wizardObject.GetComponent<TutorialWizardAnimator>().Pose();
        
        // Create Lighting
        Invoke("_Cast", 2.0f);
    }

    /// <summary>
    /// Each stage is started by Invoke using the method's name, so renaming _Cast, _ChangeOutfit or
    /// _RemoveLightning breaks the chain.
    /// </summary>
    void _Cast()
    {
        wizardObject.GetComponent<TutorialWizardAnimator>().Cast();

        Invoke("_ChangeOutfit", 0.3f);
    }

    void _ChangeOutfit()
    {
        // Spawn brick
        EventManager.Instance.DispatchEvent(new EffectEvent(EffectEvent.TUTORIAL_SPAWN_BRICK, null));
        EventManager.Instance.DispatchEvent(new EffectEvent(EffectEvent.STOP_CHANGE_OUTFIT, null));   
        // Found by name each time. Its position is used for both the lightning end point and the
        // POOF.
        _character = GameObject.Find("CharacterContainer");

        // Find end object
        GameObject endObject = ZentaVel.FindChildByName (wizardObject, "CastEffectsContainer");

        // Create lightning
        lightningObject = ResourceManager.Instance.InstantiateByName ("LIGHTNING", new Vector3 (0, 0, 6));
        // Uses the same lightning settings as the spawn-brick step. The start and end are fixed
        // world positions taken at this moment.
        Lightning lightning = lightningObject.GetComponent<Lightning> ();
            lightning.segments = 10;
            lightning.startWidth = 0.2f;
            lightning.endWidth = 0.2f;
            lightning.range = 0.4f;
            lightning.start = endObject.transform.position;
            lightning.end = _character.transform.position;
        
        // Create pooof
        ResourceManager.Instance.InstantiateByName("POOF", _character.transform.position);

        // Only values set through the chained setters are written. A null leaves the player's
        // current selection unchanged.
        if(_outfit != null)
        {
            VarManager.Instance.SetVar("SelectedOutfit", _outfit);
        }            

        if(_mask != null)
        {
            VarManager.Instance.SetVar("SelectedMask", _mask);
        }            

        if(_hat != null)
        {
            VarManager.Instance.SetVar("SelectedHat", _hat);
        }

        Invoke ("_RemoveLightning", 0.3f);
    }
    
    void _RemoveLightning()
    {
        if(lightningObject != null)
        {
            Destroy(lightningObject);
        }

        // Tutorial step done
        _TutorialStepDone();        
    }

    /// <summary>
    /// Returns this so the setters can be chained while building the step.
    /// </summary>
    public TutorialChangeOutfitStep SetOutFit(string outfit)
    {
        _outfit = outfit;

        return(this);
    }
    
    public TutorialChangeOutfitStep SetHat(string hat)
    {
        _hat = hat;
        
        return(this);
    }
    
    public TutorialChangeOutfitStep SetMask(string mask)
    {
        _mask = mask;
        
        return(this);
    }
}
