/*
 * Keeps a tutorial's completion as a boolean game variable under its id, registered with
 * VarManager and SaveDataManager so it can be saved. Complete first applies the stored variable
 * effects and then sets that flag to true. An optional start objective decides whether the
 * tutorial is active. Subclasses fill in _Init, _Cleanup and _CreateSteps. GetSteps stores the
 * container and wizard objects and calls _CreateSteps, whose helpers add step components to the
 * container and append them to the list in the order they are called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : DataItem
{
    bool _initialized;   
    /// <summary>
    /// Feature flags read by the getters below. Subclasses can change them because they are
    /// protected. These two start false and the rest start true.
    /// </summary>
    protected bool _checkpointsEnabled;
    protected bool _friendScoresEnabled;
    protected bool _powerupsEnabled = true;
    protected bool _undosEnabled = true;
    protected bool _healthEnabled = true;
    protected bool _brickSpawnEnabled = true;
    protected bool _manaEnabled = true;
    Objective _startObjective;
    ArrayList       _tutorialSteps;
    GameObject      _tutorialsContainer;
    GameObject      _tutorialWizard;
    List<VarTarget> _effects;

    /// <summary>
    /// The registered var starts at defaultValue, so completed is false for a new tutorial unless
    /// true is passed. A start objective is built only for a non-null list, so an empty list gives
    /// an objective with no targets. effectsIn is kept as the same list reference.
    /// </summary>
    public Tutorial(string idIn, List<ObjectiveTarget> startObjectivesIn = null, List<VarTarget> effectsIn = null, bool defaultValue = false) : base(idIn)
    {
        // Register variable in var manager and save manager
        VarData<bool> tutorialVarData = new VarData<bool>(this.id, defaultValue);
        Singleton<VarManager>.Instance.RegisterVar<bool>(tutorialVarData);
        Singleton<SaveDataManager>.Instance.RegisterVar(this.id);
        Singleton<SaveDataManager>.Instance.RegisterSaveEvent(this.id);

        // Create start objective
        if(startObjectivesIn != null)
        {
            _startObjective = new Objective(this.id, true);
            foreach(ObjectiveTarget target in startObjectivesIn)
            {
                _startObjective.AddTarget(target);   
            }
        }

        // Store effects
        _effects = effectsIn;
    }

    // Is the tutorial completed
    public bool completed
    {
        get
        {
            // Reads the registered variable rather than a field, so a value loaded or set
            // elsewhere under the same id shows up here.
            return(Singleton<VarManager>.Instance.GetVar<bool>(this.id));
        }
    }

    // Is the tutorial active
    public bool active
    {
        get
        {
            // With no start objective the tutorial always counts as active. Otherwise it becomes
            // active once that objective is completed.
            return(_startObjective == null || _startObjective.isCompleted);
        }
    }

    // Was this tutorial initialized (for selection)
    public bool initialized
    {
        get
        {
            return(_initialized);
        }
    }

    public bool powerupsEnabled
    {
        get
        {
            return(_powerupsEnabled);
        }
    }

    public bool undosEnabled
    {
        get
        {

            return(_undosEnabled);
        }
    }

    public bool checkpointsEnabled
    {
        get
        {
            return(_checkpointsEnabled);
        }
    }

    public bool healthEnabled
    {
        get
        {
            return(_healthEnabled);
        }
    }
    
    public bool brickSpawnEnabled
    {
        get
        {
            return(_brickSpawnEnabled);
        }
    }

    public bool friendScoresEnabled
    {
        get
        {
            return(_friendScoresEnabled);
        }
    }

    public bool manaEnabled
    {
        get
        {
            return(_manaEnabled);
        }
    }

    // Complete the tutorial
    public void Complete()
    {
        // Apply variable effects
        if(_effects != null)
        {
            // The effects run before the completed flag is set. If an effect throws, the flag
            // stays unset.
            foreach(VarTarget effect in _effects)
            {
                effect.SetToTarget();
            }
        }

        // Set completed var
        Singleton<VarManager>.Instance.SetVar<bool>(id, true);
    }

    // Enable Tutorial
    public void Enable()
    {
        _Init();
        // The flag is set only after _Init returns, so the initialized getter still reads false
        // inside _Init.
        _initialized = true;
    }

    // Disable Tutorial
    public void Disable()
    {
        _initialized    = false;
        _tutorialSteps  = null;
        _tutorialsContainer = null;
        _tutorialWizard = null;

        // The references are cleared before _Cleanup runs, so an override cannot reach the step
        // list, container or wizard through these fields.
        _Cleanup();
    }

    // Return steps
    public ArrayList GetSteps(GameObject tutorialsContainer, GameObject tutorialWizard)
    {
        // Each call starts a new list. Components added by earlier calls stay on the container.
        _tutorialSteps  = new ArrayList();
        _tutorialsContainer = tutorialsContainer;
        _tutorialWizard = tutorialWizard;
        
        _CreateSteps();
        
        return(_tutorialSteps);
    }

    protected virtual void _CreateSteps()
    {

    }

    protected virtual void _Init()
    {

    }

    protected virtual void _Cleanup()
    {

    }

    /// <summary>
    /// Needs GetSteps to have set the container first. For example, id "T1" and tutorialNr 2 look
    /// up the keys "T1_TEXT2" and "T1_INSTRUCTIONS2".
    /// </summary>
    protected TutorialPanelStep _AddPanelStep<T>(int tutorialNr) where T : TutorialPanelStep
    {
        TutorialPanelStep tutorialPanelStep = _tutorialsContainer.AddComponent<T>()
                                                                 .SetText(LanguageManager.Gets(id + "_TEXT" + tutorialNr), LanguageManager.Gets(id + "_INSTRUCTIONS" + tutorialNr));
        return((TutorialPanelStep)_AddStep(tutorialPanelStep));
    }

    protected TutorialWizardStep _AddWizardStep<T>() where T : TutorialWizardStep
    {
        // The wizard object is assigned before the step is added to the list.
        TutorialWizardStep tutorialWizardStep = _tutorialsContainer.AddComponent<T>() as TutorialWizardStep;
                           tutorialWizardStep.wizardObject = _tutorialWizard;
        
        return((TutorialWizardStep)_AddStep(tutorialWizardStep));
    }

    protected TutorialStep _AddStep<T>() where T : TutorialStep
    {
        TutorialStep stepType = _AddStep(_tutorialsContainer.AddComponent<T>());        
        return(stepType);
    }

    // Add step
    protected TutorialStep _AddStep(TutorialStep tutorialStep)
    {
        // List order is the playback order, as built by the calls made in _CreateSteps.
        _tutorialSteps.Add(tutorialStep);
        return(tutorialStep);
    }
}
