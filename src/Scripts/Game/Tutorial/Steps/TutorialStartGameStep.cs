/*
 * A wizard step that clears the board. It plays the wizard action animation. After 0.3 seconds it
 * pauses spawning and removes every brick in the manager's list, drawing lightning and a POOF to
 * each one at or above y = 0, and dispatches the lightning and remove-bricks events. It destroys
 * all the lightning 0.2 seconds later and reports done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialStartGameStep : TutorialWizardStep
{
    /// <summary>
    /// Collects the lightning objects created by _CreateLightning so _HandleLightningDone can
    /// destroy them together.
    /// </summary>
    ArrayList _lightningObjects = new ArrayList();

    public TutorialStartGameStep()
    {
    }
    
    public override void StartStep()
    {
        // Animate wizard
        wizardObject.GetComponent<TutorialWizardAnimator>().Action();

        // Create Lighting
        Invoke("_RemoveBricks", 0.3f);
    }

    void _RemoveBricks()
    {
        BrickManager brickManager = BrickManager.Instance;
        brickManager.PauseSpawn();

        // Remove remaining bricks
        List<Brick> removableBricks = brickManager.bricks;
        foreach(Brick brick in removableBricks)
        {
            brickManager.RemoveBrick(brick);
            _CreateLightning(brick.transform.position);
        }

        Invoke("_HandleLightningDone", 0.2f);

        // Effect: lightning light
        EventManager.Instance.DispatchEvent(new EffectEvent(EffectEvent.TUTORIAL_LIGHTNING_LIGHT, null));
        EventManager.Instance.DispatchEvent(new EffectEvent(EffectEvent.TUTORIAL_REMOVE_BRICKS, null));
    }

    void _CreateLightning(Vector3 position)
    {
        // Bricks below y = 0 are still removed but get no lightning or POOF.
        if(position.y < 0)
        {
            return;
        }

        // Find end object
        GameObject endObject = ZentaVel.FindChildByName (wizardObject, "CastEffectsContainer");
        
        // Create lightning
        GameObject lightningObject = ResourceManager.Instance.InstantiateByName ("LIGHTNING", new Vector3 (0, 0, 6));
        Lightning lightning = lightningObject.GetComponent<Lightning> ();
            lightning.segments = 10;
            lightning.startWidth = 0.2f;
            lightning.endWidth = 0.2f;
            lightning.range = 0.4f;
            // Unlike the other steps, this also sets the start object alongside the start
            // position.
            lightning.startObject = endObject;
            lightning.start = endObject.transform.position;
            lightning.end = position;

        ResourceManager.Instance.InstantiateByName("POOF", position, null);

        // Store lightning objects            
        _lightningObjects.Add(lightningObject);
    }

    /// <summary>
    /// Destroys every lightning object stored so far.
    /// </summary>
    void _HandleLightningDone()
    {
        // Remove lightning
        foreach(GameObject lightningObject in _lightningObjects)
        {
            Destroy(lightningObject);
        }

        // Tutorial step done
        _TutorialStepDone();        
    }
}
