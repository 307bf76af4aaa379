/*
 * Runs the tutorials. Tutorials register here, and the first registered one that is active and not
 * completed becomes current, unless settings disable tutorials. A world change disables the old
 * tutorial when it starts and enables the new one when it completes, resetting bricks both times.
 * StartTutorials builds the wizard under the main camera, fetches the step list and runs the steps
 * one at a time, with each step's done event advancing the index. After the last step the tutorial
 * is completed, cleaned up and announced, and the current tutorial is recomputed. Taps while a
 * text bubble is open continue the current step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialsManager : Singleton<TutorialsManager>
{
	#region Private Properties
	private TutorialStep _currentStep;
	private ArrayList _tutorialSteps;
	private int _currentStepIndex;
	private GameObject _tutorialWizard;
	private GameObject _tutorialWizardContainer;
	private Tutorial _currentTutorial;
	private List<Tutorial> _tutorials = new List<Tutorial>();
	private GameObject _tutorialsContainer;

	#endregion

	#region Public Properties
	
	public Tutorial currentTutorial
	{
		get
		{
			return _currentTutorial;
		}
	}

	public bool hasActiveTutorial
	{
		get
		{
			return currentTutorial != null;
		}
	}
	#endregion

	#region Events
	public event TutorialsManagerHandler OnTutorialComplete;
	#endregion

	#region Public Methods
	
	/// <summary>
	/// Calling this again adds no duplicate listeners, since each is added only when not already
	/// registered.
	/// </summary>
	public void Init ()
	{
		if (!Singleton<EventManager>.Instance.HasEventListener("SelectedWorld", _HandleWorldChangeStart))
		{
			Singleton<EventManager>.Instance.AddEventListener("SelectedWorld", _HandleWorldChangeStart);
		}
		if (!Singleton<EventManager>.Instance.HasEventListener(GameEvent.WORLD_CHANGE_COMPLETE, _HandleWorldChangeComplete))
		{
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.WORLD_CHANGE_COMPLETE, _HandleWorldChangeComplete);
		}
	}

	private void OnDestroy ()
	{
		_CleanUpCurrentStep ();
		_RemoveTextBubbleEventListeners ();
		if (Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener("SelectedWorld", _HandleWorldChangeStart);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.WORLD_CHANGE_COMPLETE, _HandleWorldChangeComplete);
		}
	}

	private void _RemoveTextBubbleEventListeners ()
	{
		if (Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(TextBubbleEvent.OPEN_COMPLETED, _HandleTextBubbleOpened);
			Singleton<EventManager>.Instance.RemoveEventListener(TextBubbleEvent.CLOSE_COMPLETED, _HandleTextBubbleClosed);
		}
		FingerGestures.OnGestureEvent -= _HandleTap;
	}

	private void _CleanUpCurrentStep ()
	{
		if (_currentStep != null)
		{
			// Unhooking before CleanUp means a step that reports done during its cleanup cannot
			// advance the sequence.
			_currentStep.OnTutorialStepDone -= _HandleTutorialStepDone;
			_currentStep.CleanUp ();
			_currentStep = null;
		}
	}

	/// <summary>
	/// Bricks are reset and the old tutorial disabled as the world change begins; the new one is
	/// enabled in _HandleWorldChangeComplete.
	/// </summary>
	private void _HandleWorldChangeStart (BaseEvent evt)
	{
		Singleton<BrickManager>.Instance.Reset();
		Tutorial currentActiveTutorial = _GetCurrentActiveTutorial ();

		_DisableOldTutorial (currentActiveTutorial);
	}

	private void _HandleWorldChangeComplete (BaseEvent evt)
	{
		Singleton<BrickManager>.Instance.Reset();
		Tutorial currentActiveTutorial = _GetCurrentActiveTutorial ();
		
		_EnableNewTutorial (currentActiveTutorial);
	}

	private void _UpdateCurrentTutorial (bool setNewTutorial = true)
	{
		Tutorial newTutorial = _GetCurrentActiveTutorial ();
		_DisableOldTutorial (newTutorial);

		if (setNewTutorial)
		{
			_EnableNewTutorial (newTutorial);
		}
	}

	private void _DisableOldTutorial(Tutorial newCurrentTutorial)
	{
		// If the pick is the same tutorial, it is kept and not disabled. If the pick differs,
		// including null, the old tutorial is disabled and the field cleared.
		if (newCurrentTutorial != _currentTutorial)
		{
			if (_currentTutorial != null)
			{
				_currentTutorial.Disable();
				_currentTutorial = null;
			}
		}
	}

	private void _EnableNewTutorial (Tutorial newCurrentTutorial)
	{
		// Assigned even when null, so hasActiveTutorial becomes false when nothing is eligible.
		_currentTutorial = newCurrentTutorial;
		if (_currentTutorial != null)
		{
			_currentTutorial.Enable();
		}
	}

	private Tutorial _GetCurrentActiveTutorial ()
	{
		if (Singleton<SettingsManager>.Instance.debugDisableTutorials)
		{
			return null;
		}
		// Registration order sets priority: the first match wins.
		for (int i = 0; i < _tutorials.Count; i++)
		{
			if (!_tutorials[i].completed && _tutorials[i].active)
			{
				return _tutorials [i];
			}
		}
		return null;
	}
	
	public void UpdateCurrentTutorial (bool resetBricks = false)
	{
		if (resetBricks)
		{
			Singleton<BrickManager>.Instance.Reset();
		}
		_UpdateCurrentTutorial(true);
	}

	public void StartTutorials ()
	{
		// currentTutorial must already be set, by UpdateCurrentTutorial or a world change, or this
		// line throws.
		currentTutorial.Enable ();
		GameObject stepsContainer = new GameObject ();
		// Spawning stays paused until a step resumes it, as the wizard move-out steps do.
		Singleton<BrickManager>.Instance.PauseSpawn();
		_tutorialWizardContainer = new GameObject ();
		_tutorialWizardContainer.transform.parent = GameObject.Find("Main Camera").transform;
		_tutorialWizardContainer.name = "TutorialWizardContainer";
		_tutorialWizard = Singleton<ResourceManager>.Instance.InstantiateByName ("TUTORIAL_WIZARD", Vector3.zero, _tutorialWizardContainer);
		// Starts at x -13, the same x value that _MoveWizardOut tweens to.
		_tutorialWizardContainer.transform.position = new Vector3(-13, 16, 4);
		_currentStepIndex = 0;
		_tutorialSteps = currentTutorial.GetSteps (stepsContainer, _tutorialWizard);
		
		Singleton<EventManager>.Instance.AddEventListener(TextBubbleEvent.OPEN_COMPLETED, _HandleTextBubbleOpened);
		Singleton<EventManager>.Instance.AddEventListener(TextBubbleEvent.CLOSE_COMPLETED, _HandleTextBubbleClosed);
		
		Singleton<ResourceManager>.Instance.InstantiateByName("POOF", _tutorialWizard.transform.position);
		_DoTutorialStep ();
	}

	private void Update ()
	{
		// Current Step allow the tutorial to update
		if (_currentStep != null)
		{
			_currentStep.UpdateStep();
		}
	}

	public void RegisterTutorial (Tutorial tutorial)
	{
		_tutorials.Add (tutorial);
	}
	#endregion

	#region Private Methods

	private void _DoTutorialStep ()
	{
		// The previous step is unhooked and cleaned before the next one starts, so only one step
		// is hooked for done at a time.
		_CleanUpCurrentStep ();
		_currentStep = (TutorialStep)_tutorialSteps [_currentStepIndex];
		if (_currentStep != null)
		{
			_currentStep.OnTutorialStepDone += _HandleTutorialStepDone;
			_currentStep.StartStep ();
		}
	}
	
	private void _HandleTutorialStepDone (TutorialStep tutorialPanel)
	{
		// Example: with 3 steps, done at index 0 or 1 advances; done at index 2 completes the
		// tutorial.
		if (_currentStepIndex < _tutorialSteps.Count - 1)
		{
			_currentStepIndex ++;
			_DoTutorialStep ();
		} 
		else
		{
			// Mark the current tutorial as complete
			_currentTutorial.Complete ();

			_CleanupTutorials();

			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.TUTORIAL_COMPLETE, null));

			if (OnTutorialComplete != null)
			{
				OnTutorialComplete (this);
			}

			// Passing false only clears the finished tutorial if it is no longer the pick. No next
			// tutorial is enabled until UpdateCurrentTutorial or a world change runs.
			_UpdateCurrentTutorial(false);
		}
	}
	
	/// <summary>
	/// Unlike finishing the last step, stopping neither completes the tutorial nor changes
	/// currentTutorial.
	/// </summary>
	public void StopTutorials ()
	{
		_RemoveTextBubbleEventListeners ();
		_CleanupTutorials ();
	}

	private void _CleanupTutorials ()
	{
		_CleanUpCurrentStep();
		if (_tutorialWizard != null)
		{
			Destroy (_tutorialWizard);
		}

		if (_tutorialWizardContainer != null)
		{
			Destroy (_tutorialWizardContainer);
		}
	}

	private void _Continue()
	{
		if (_currentStep != null)
		{
			_currentStep.Continue ();
		}
	}
	#endregion

	private void _HandleTextBubbleOpened(BaseEvent evt)
	{
		// A bubble opening adds the tap handler and its closing removes it, so taps continue steps
		// only while a bubble is open.
		FingerGestures.OnGestureEvent += _HandleTap;
	}
	
	private void _HandleTextBubbleClosed(BaseEvent evt)
	{
		FingerGestures.OnGestureEvent -= _HandleTap;
	}
	
	private void _HandleTap (Gesture gesture)
	{
		// Taps on objects whose name contains Button are ignored here, leaving them to that object
		// instead of also advancing the step.
		if (gesture.Selection != null && gesture.Selection.name.Contains("Button"))
		{
			return;
		}
		if (gesture is TapGesture)
		{
			_Continue ();
		}
	}
	public delegate void TutorialsManagerHandler (TutorialsManager tutorialsManager);
}
