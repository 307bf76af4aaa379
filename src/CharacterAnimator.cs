/*
 * Chooses the character's animation in response to game events and taps, through the
 * CharacterAnimationController it adds to itself. Requests go through _PlayCharacterAnimation,
 * which drops them while a spell lock is set or when the same animation is already current. It
 * also announces the animation as a CharacterEvent and can return to idle when the outfit clip
 * completes. Power-up, undo and enemy-blocker events play a clip that does not return to idle, set
 * the lock, and clear it on a timer that forces idle. The first animation event frame of a played
 * clip also shows a one-shot swoosh.
 */
using UnityEngine;

public class CharacterAnimator : MonoBehaviour {
	// Caller
	#region
	public void Wave() {
		_PlayCharacterAnimation("waving");
	}
	
	private void OnTap(TapGesture gesture) {
		// The animation is waving, but the dispatched event name is HELLO, so listeners can tell a
		// tap from other waves.
		_PlayCharacterAnimation("waving", true, true, "HELLO");
	}
	#endregion

	// Internal
	#region
	private const int _ANIMATION_TRIGGER_BRICK_COUNT = 5;
	private int _brickCounter = 0;

	private GameObject _swooshEffectObject;
	private CharacterAnimationController _animationController;
	private bool _castingSpell = false;

	private string _currentAnimation = "idle";

	private void Start() {
		// add animation controller to this gameObject
		_animationController = gameObject.AddComponent<CharacterAnimationController>();

		_swooshEffectObject = ZentaVel.FindChildByName(gameObject, "Swoosh");
		_brickCounter = 0;

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.CHECKPOINT_REACHED, _HandleCheckpointReached);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.POWERUP_ACQUIRED, _HandlePowerUpAcquired);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.POWERUP_USED, _HandlePerkUsed);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.UNDO_USED, _HandleUndoUsed);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ENEMY_BLOCKER_USED, _HandleEnemyBlockerUsed);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_GAME, _HandleEndGame);

		_PlayCharacterAnimation(_currentAnimation);
	}

	private void OnDestroy() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.CHECKPOINT_REACHED, _HandleCheckpointReached);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.POWERUP_ACQUIRED, _HandlePowerUpAcquired);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.POWERUP_USED, _HandlePerkUsed);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.UNDO_USED, _HandleUndoUsed);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ENEMY_BLOCKER_USED, _HandleEnemyBlockerUsed);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_GAME, _HandleEndGame);
		}

		if(_animationController != null) {
			_animationController.AnimationCompleted -= _HandleAnimationCompleted;
		}
	}
	
	private void _HandleCheckpointReached(BaseEvent evt) {
		_PlayCharacterAnimation("waving");
	}
	
	private void _HandlePowerUpAcquired(BaseEvent evt) {
		_PlayCharacterAnimation("waving");
	}
	
	private void _HandlePerkUsed(BaseEvent evt) {
		// The lock is set after the call because _PlayCharacterAnimation returns early while it is
		// set. returnToIdle is false so the clip's end does not cut the cast short, and
		// _HandleCastDone restores idle after 1 second.
		_PlayCharacterAnimation("cast", false);
		_castingSpell = true;

		Invoke("_HandleCastDone", 1.0f);
	}
	
	private void _HandleUndoUsed(BaseEvent evt) {
		_PlayCharacterAnimation("action", false);
		_castingSpell = true;

		Invoke("_HandleCastDone", 0.6f);
	}
	
	private void _HandleEnemyBlockerUsed(BaseEvent evt) {
		_PlayCharacterAnimation("action", false);
		_castingSpell = true;
		
		Invoke("_HandleCastDone", 0.6f);
	}

	private void _HandleCastDone() {
		_castingSpell = false;
		_HandleAnimationCompleted();	// go to idle immediately
	}

	private void _HandleBrickSpawned(BaseEvent evt) {
		// Every fifth spawn plays the action clip: spawns one to four only count, and the fifth
		// resets the counter to 0. If the spell lock is active, the fifth spawn is still consumed
		// and no clip plays.
		_brickCounter++;
		
		if(_brickCounter >= _ANIMATION_TRIGGER_BRICK_COUNT) {
			_brickCounter = 0;
			_PlayCharacterAnimation("action");
		}
	}

	private void _HandleEndGame(BaseEvent evt) {
		_PlayCharacterAnimation("idle");
	}

	private void _PlayCharacterAnimation(string animationName, bool returnToIdle = true, bool playWhenAlreadyPlaying = true, string overrideEventName = null) {
		// Requests made while locked are dropped, not queued.
		if(_castingSpell) {
			return;
		}
		
		// Repeating the current animation neither restarts it nor dispatches another event.
		if(_currentAnimation == animationName) {
			return;
		}
		
		_currentAnimation = animationName;

		string evtName = animationName;
		
		if(overrideEventName != null) {
			evtName = overrideEventName;
		}
		
		Singleton<EventManager>.Instance.DispatchEvent(new CharacterEvent(CharacterEvent.ANIMATION, evtName));

		// listen for swoosh frame
		tk2dSpriteAnimator animator = _animationController.outfitObject.GetComponent<tk2dSpriteAnimator>();
		// Assignment replaces the handler; HandleAnimationEvent clears it again after the first
		// event frame.
		animator.AnimationEventTriggered = HandleAnimationEvent;
		
		if(returnToIdle) {
			_animationController.AnimationCompleted += _HandleAnimationCompleted;
		}
		else {
			// Removing the handler keeps a clip that should not return to idle from being replaced
			// by idle when the outfit clip ends.
			_animationController.AnimationCompleted -= _HandleAnimationCompleted;
		}
		
		_animationController.Play(animationName);
	}

	private void _HandleAnimationCompleted() {
		// Unsubscribes first so one completion causes one return to idle. Idle is played directly,
		// so no CharacterEvent is dispatched and neither guard applies.
		_animationController.AnimationCompleted -= _HandleAnimationCompleted;
		_animationController.Play("idle");
		_currentAnimation = "idle";
	}
	#endregion

	// Add the Character Swoosh Particles to the Character Animations
	#region
	private void _PlayCharacterSwoosh() {
		_swooshEffectObject.SetActive(true);
		tk2dSpriteAnimator animator = _swooshEffectObject.GetComponent<tk2dSpriteAnimator>();
		animator.AnimationCompleted = _HandleSwooshAnimationCompleted;
		animator.Play();
	}

	private void HandleAnimationEvent (tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip clip, int frameNo) {
		// Cleared so only the first event frame of the clip starts the swoosh.
		spriteAnimator.AnimationEventTriggered = null;
		_PlayCharacterSwoosh();
	}
	
	private void _HandleSwooshAnimationCompleted(tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip spriteAnimationClip) {
		// The handler is cleared and the object hidden until the next swoosh.
		spriteAnimator.AnimationCompleted = null;
		_swooshEffectObject.SetActive(false);
	}
	#endregion
}
