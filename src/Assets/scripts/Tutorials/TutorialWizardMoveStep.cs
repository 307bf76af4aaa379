/*
 * Base for tutorial steps that slide the wizard on or off screen by tweening the parent of
 * wizardObject along x. The completion callback is named by the caller and sent to this object.
 * StartStep must run before either move, because it caches that parent.
 */
using System.Collections;
using UnityEngine;

public class TutorialWizardMoveStep : TutorialWizardStep
{
	private GameObject _wizardObjectContainer;

	public bool updateYPosition = true;

	#region Public Methods

	public TutorialWizardMoveStep() : base()
	{

	}

	public override void StartStep ()
	{
		base.StartStep();
		_wizardObjectContainer = wizardObject.transform.parent.gameObject;
	}

	#endregion

	#region Protected Methods

	protected void _MoveWizardIn(string onCompleteHandler)
	{
		// A scale x of 1 leaves the wizard unmirrored; _MoveWizardOut sets -1 to mirror it before
		// it leaves.
		_wizardObjectContainer.transform.localScale = new Vector3(1f, 1f, 1f);
		
		Hashtable iTweenVars = new Hashtable();
		iTweenVars.Add("x", -5.5f);
		iTweenVars.Add("time", 0.5f);
		iTweenVars.Add("delay", 1);
		iTweenVars.Add("easetype", "easeOutBack");
		iTweenVars.Add("oncomplete", onCompleteHandler);
		iTweenVars.Add("oncompletetarget", gameObject);

		iTween.MoveTo(_wizardObjectContainer, iTweenVars);
		// Fires the show-master effect at 1 s, matching the tween's 1 s delay, so it lines up with
		// the start of the move.
		Invoke ("_OnMoveWizardMoveInStart", 1f);
	}

	private void _OnMoveWizardMoveInStart ()
	{
		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.TUTORIAL_SHOW_MASTER, null, 0));
	}

	protected void _MoveWizardOut(string onCompleteHandler)
	{
		wizardObject.GetComponent<TutorialWizardAnimator>().Idle();
		_wizardObjectContainer.transform.localScale = new Vector3(-1f, 1f, 1f);
		Hashtable iTweenVars = new Hashtable();
		iTweenVars.Add("x", -13);
		iTweenVars.Add("time", 0.5f);
		iTweenVars.Add("delay", 0.5f);
		iTweenVars.Add("easetype", "easeInBack");
		iTweenVars.Add("oncomplete", onCompleteHandler);
		iTweenVars.Add("oncompletetarget", gameObject);

		iTween.MoveTo(_wizardObjectContainer, iTweenVars);
		Invoke ("_OnMoveWizardMoveOutStart", 0.5f);
	}

	private void _OnMoveWizardMoveOutStart ()
	{
		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.TUTORIAL_HIDE_MASTER, null, 0));
	}
	#endregion
}
