/*
 * Drives the tutorial wizard's character animations and a swoosh effect. Start adds a
 * CharacterAnimationController, starts idle, and plays talking whenever a tutorial panel opens.
 * Each play routes the outfit sprite's animation event to a one-shot handler, which shows the
 * Swoosh child until its clip completes. When returnToIdle is true, it also hooks a completion
 * handler that switches back to idle and unhooks itself.
 */
using UnityEngine;

public class TutorialWizardAnimator : MonoBehaviour
{
	private CharacterAnimationController _animationController;
	private GameObject _swooshEffectObject;
	#region Unity Methods

	private void Start ()
	{
		_animationController = gameObject.AddComponent<CharacterAnimationController>();
		_swooshEffectObject = ZentaVel.FindChildByName(gameObject, "Swoosh");
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.TUTORIAL_PANEL_OPEN, _HandleTutorialPanelOpen);
		_PlayCharacterAnimation ("idle", true);
	}

	private void OnDestroy ()
	{
		if (Singleton<EventManager>.exists)
		{
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.TUTORIAL_PANEL_OPEN, _HandleTutorialPanelOpen);
		}

		if (_animationController != null)
		{
			_animationController.AnimationCompleted -= _HandleAnimationCompleted;
		}
	}
	#endregion

	#region Private Methods

	private void _HandleTutorialPanelOpen(BaseEvent evt)
	{
		Talk();
	}
	#endregion

	public void Wave()
	{
		_PlayCharacterAnimation ("waving", true);
	}

	public void Action()
	{
		_PlayCharacterAnimation ("action", true);
	}

	public void Pose()
	{
		_PlayCharacterAnimation ("pose");
	}

	public void Talk()
	{
		_PlayCharacterAnimation ("talking", true);
	}

	public void Cast()
	{
		_PlayCharacterAnimation ("action", false);
		// The action clip is played without the idle hook, so this timer returns to idle after 0.6
		// s rather than at the clip's end.
		Invoke ("_CastDone", 0.6f);
	}

	public void Idle()
	{
		_PlayCharacterAnimation ("idle", false);
	}

	private void _CastDone()
	{
		_HandleAnimationCompleted ();
	}

	private void _PlayCharacterAnimation (string animationName, bool returnToIdle = true)
	{
		tk2dSpriteAnimator outfitSpriteAnimator = _animationController.outfitObject.GetComponent<tk2dSpriteAnimator>();
		// Assigned, not added, so only this handler runs. It clears itself on the first event, and
		// each play arms it again.
		outfitSpriteAnimator.AnimationEventTriggered = HandleAnimationEvent;
		if (returnToIdle)
		{
			_animationController.AnimationCompleted += _HandleAnimationCompleted;
		}
		else
		{
			// Clearing the hook for clips played with false stops an idle switch left pending by
			// an earlier clip from firing when this clip ends.
			_animationController.AnimationCompleted -= _HandleAnimationCompleted;
		}
		_animationController.Play (animationName);
	}

	private void _PlayCharacterSwoosh()
	{
		_swooshEffectObject.SetActive(true);
		tk2dSpriteAnimator swooshSpriteAnimator = _swooshEffectObject.GetComponent<tk2dSpriteAnimator>();
		swooshSpriteAnimator.AnimationCompleted = _HandleSwooshAnimationCompleted;
		swooshSpriteAnimator.Play ();
	}

	private void _HandleAnimationCompleted ()
	{
		_animationController.AnimationCompleted -= _HandleAnimationCompleted;
		_animationController.Play ("idle");
	}

	void HandleAnimationEvent (tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		spriteAnimator.AnimationEventTriggered = null;
		_PlayCharacterSwoosh();
	}

	void _HandleSwooshAnimationCompleted (tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip spriteAnimationClip)
	{
		spriteAnimator.AnimationCompleted = null;
		_swooshEffectObject.SetActive(false);
	}
}
