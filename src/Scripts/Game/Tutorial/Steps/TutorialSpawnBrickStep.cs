/*
 * A wizard step that puts a new brick into play. It blocks rotation unless allowed and plays the
 * cast animation. After 0.3 seconds it picks the next brick with the forbidden numbers excluded,
 * creates it floating and unable to move down, resumes spawning, draws lightning to it and
 * dispatches the lightning and spawn effects. It removes the lightning 0.3 seconds later and
 * reports done, about 0.6 seconds after starting.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialSpawnBrickStep : TutorialWizardStep
{
    GameObject                  lightningObject;
    List<int>                   _forbiddenBricks;
    bool                        _rotationAllowed;

    public TutorialSpawnBrickStep()
    {
        // By default brick numbers 0 and 3 are excluded. SetForbiddenBricks replaces this list.
        _forbiddenBricks    = new List<int>(){0, 3};
    }
    
    /// <summary>
    /// Does not call base.StartStep.
    /// </summary>
    public override void StartStep()
    {
        // Block rotation unless allowed
        if(!_rotationAllowed)
        {
            // Only blocks rotation. When rotation is allowed, RotationAllowed is left as it was
            // rather than set to 1.
            VarManager.Instance.SetVar("RotationAllowed", 0);
        }
        
        // Animate wizard
        wizardObject.GetComponent<TutorialWizardAnimator>().Cast();

        // Create Lighting
        Invoke("_DoSpawn", 0.3f);
    }

    void _DoSpawn()
    {
        // Get brick manager
        BrickManager brickManager = BrickManager.Instance;

        // Add forbidden bricks
        foreach(int number in _forbiddenBricks)
        {
            // The numbers are added only around PickNextBrick and removed right after it. With the
            // default list, 0 and 3 are excluded from this one pick only.
            brickManager.AddForbiddenBrickNumber(number);
        }

        // Pick new brick
        BrickManager.Instance.PickNextBrick();

        // Remove forbidden bricks
        foreach(int number in _forbiddenBricks)
        {       
            brickManager.RemoveForbiddenBrickNumber(number);
        }

        // Spawn brick
        BrickManager.Instance.CreateNewBrick();

        // Get brick
        Brick brick = BrickManager.Instance.currentBrick;
              // These two settings hold the brick in place until a later step releases it, such as
              // TutorialDropBrickStep or TutorialResumeBrickMoveStep.
              brick.floating = true;
              brick.allowMoveDown = false;

        // Start spawning of new bricks
        BrickManager.Instance.ResumeSpawn();

        // Find end object
        GameObject endObject = ZentaVel.FindChildByName (wizardObject, "CastEffectsContainer");
        
        // Create lightning
        lightningObject = ResourceManager.Instance.InstantiateByName ("LIGHTNING", new Vector3 (0, 0, 6));
        Lightning lightning = lightningObject.GetComponent<Lightning> ();
            lightning.segments = 10;
            lightning.startWidth = 0.2f;
            lightning.endWidth = 0.2f;
            lightning.range = 0.4f;
            lightning.start = endObject.transform.position;
            lightning.end = brick.transform.position;

        // The step reports done only when the lightning is removed, not at spawn time.
        Invoke("_RemoveLightning", 0.3f);

        // Effect: lightning light
        EventManager.Instance.DispatchEvent(new EffectEvent(EffectEvent.TUTORIAL_LIGHTNING_LIGHT, null));
        EventManager.Instance.DispatchEvent(new EffectEvent(EffectEvent.TUTORIAL_SPAWN_BRICK, null));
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
    /// The list is stored by reference, so later changes to it by the caller affect the next spawn.
    /// </summary>
    public TutorialSpawnBrickStep SetForbiddenBricks(List<int> forbiddenBricks)
    {
        _forbiddenBricks = forbiddenBricks;
        return(this);
    }

    public TutorialSpawnBrickStep SetRotationAllowed(bool rotationAllowed)
    {
        _rotationAllowed = rotationAllowed;
        return(this);
    }
}
