/*
 * Replaces the brick currently under control with a randomly chosen brick prefab that differs from
 * it, and may give the new brick a size or state modifier. _Execute starts a coroutine on the
 * GameManager. The coroutine removes the current brick, pauses spawning for 0.4 seconds, then
 * creates the new brick above the tower. The modifier comes from one of four weighted
 * ModifierDistribution tables chosen by the power-up level, and its strength is spread around that
 * level. Completion is reported at once, or, for size modifiers, only when the scale tween ends
 * and restores the floating flag saved in _prevFloating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LongBrickPowerUp : PowerUp {

	/// <summary>
	/// Outcomes a replacement brick can get: LARGE_PETRIFY and LARGE_GOLDEN combine the enlarge
	/// tween with a stabilize or golden state, LARGE only enlarges, and TINY shrinks the brick.
	/// </summary>
	public enum BrickModifier {

		NONE,
		ICE,
		GOLDEN,
		PETRIFY,
		TINY,
		LARGE,
		LARGE_PETRIFY,
		LARGE_GOLDEN
	}
	
	private bool _started = false;
	/// <summary>
	/// Floating flag of the replaced brick, copied to the new brick and restored after a size
	/// tween; it is an instance field shared by every activation of this power-up.
	/// </summary>
	private bool _prevFloating = false;

	public int longBricksAmount = 2;
	public int longBricksAmountUpgrade = 3;

	/// <summary>
	/// One weight table per power-up level, added in order so that index 0 to 3 matches level 0 to
	/// 3.
	/// </summary>
	private List<ModifierDistribution> _modifierChanges = new List<ModifierDistribution>();
	
	public LongBrickPowerUp() : base("UpgradableLongBricks") {
		
		// Weights are relative, not probabilities: this table totals 2.8, so NONE gets 0.2/2.8,
		// about 7 percent.
		ModifierDistribution _softChances = new ModifierDistribution();
		_softChances.AddChance(BrickModifier.NONE, 0.2f);
		_softChances.AddChance(BrickModifier.ICE, 0.5f);
		_softChances.AddChance(BrickModifier.TINY, 0.5f);
		_softChances.AddChance(BrickModifier.LARGE, 0.5f);
		_softChances.AddChance(BrickModifier.GOLDEN, 0.5f);
		_softChances.AddChance(BrickModifier.PETRIFY, 0.5f);
		_softChances.AddChance(BrickModifier.LARGE_PETRIFY, 0.05f);
		_softChances.AddChance(BrickModifier.LARGE_GOLDEN, 0.05f);

		_modifierChanges.Add(_softChances);

		ModifierDistribution _lightChances = new ModifierDistribution();
		_lightChances.AddChance(BrickModifier.NONE, 0.2f);
		_lightChances.AddChance(BrickModifier.ICE, 0.3f);
		_lightChances.AddChance(BrickModifier.TINY, 0.3f);
		_lightChances.AddChance(BrickModifier.LARGE, 0.35f);
		_lightChances.AddChance(BrickModifier.GOLDEN, 0.5f);
		_lightChances.AddChance(BrickModifier.PETRIFY, 0.5f);
		_lightChances.AddChance(BrickModifier.LARGE_PETRIFY, 0.1f);
		_lightChances.AddChance(BrickModifier.LARGE_GOLDEN, 0.1f);

		_modifierChanges.Add(_lightChances);
		
		ModifierDistribution _mediumChances = new ModifierDistribution();
		_mediumChances.AddChance(BrickModifier.NONE, 0.2f);
		_mediumChances.AddChance(BrickModifier.ICE, 0.15f);
		_mediumChances.AddChance(BrickModifier.TINY, 0.15f);
		_mediumChances.AddChance(BrickModifier.LARGE, 0.25f);
		_mediumChances.AddChance(BrickModifier.GOLDEN, 0.5f);
		_mediumChances.AddChance(BrickModifier.PETRIFY, 0.5f);
		_mediumChances.AddChance(BrickModifier.LARGE_PETRIFY, 0.2f);
		_mediumChances.AddChance(BrickModifier.LARGE_GOLDEN, 0.2f);

		_modifierChanges.Add(_mediumChances);
		
		ModifierDistribution _powerfulChances = new ModifierDistribution();
		// A zero weight leaves NONE practically no share of this table's 1.75 total.
		_powerfulChances.AddChance(BrickModifier.NONE, 0f);
		_powerfulChances.AddChance(BrickModifier.ICE, 0.05f);
		_powerfulChances.AddChance(BrickModifier.TINY, 0.05f);
		_powerfulChances.AddChance(BrickModifier.LARGE, 0.35f);
		_powerfulChances.AddChance(BrickModifier.GOLDEN, 0.15f);
		_powerfulChances.AddChance(BrickModifier.PETRIFY, 0.15f);
		_powerfulChances.AddChance(BrickModifier.LARGE_PETRIFY, 0.5f);
		_powerfulChances.AddChance(BrickModifier.LARGE_GOLDEN, 0.5f);

		_modifierChanges.Add(_powerfulChances);

	}
	
	/// <summary>
	/// Fails without side effects when no brick is under control; otherwise the swap runs
	/// asynchronously and Executed fires before the new brick exists.
	/// </summary>
	protected override bool _Execute() {
		
		// Require a brick to exist which can be replaced
		if (Singleton<BrickManager>.Instance.currentBrick == null) {
			return false;
		}

		SpawnNextBrick();
		_OnPowerUpExecuted();
		return true;
	}
	
	private void SpawnNextBrick() {

		// Runs the swap as a coroutine hosted by the GameManager, so the 0.4 second wait does not
		// block the caller.
		Singleton<GameManager>.Instance.StartCoroutine(_DoSpawnNextBrick());
	}
	
	private IEnumerator _DoSpawnNextBrick() {

		// Candidate prefab indices leave out the current brick's number so the replacement uses a
		// different prefab; for example, with 5 prefabs and current brick 2 the candidates are 0,
		// 1, 3 and 4.
		ArrayList brickNrs = new ArrayList();

		for (int i=0; i<Singleton<BrickManager>.Instance.objectPrefabs.Length; i++) {
			brickNrs.Add(i);
		}
		
		brickNrs.Remove(Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>().brickNr);
		
		int brickNr = 0;
		
		brickNr = (int)brickNrs[Random.Range(0, brickNrs.Count)];
		
		Singleton<ResourceManager>.Instance.InstantiateByName("POOF", Singleton<BrickManager>.Instance.currentBrick.transform.position, null);

		Brick brick = Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>();
		// State, state data and the floating flag are read before RemoveBrick, because the brick
		// is gone afterwards.
		string prevBrickState = brick.state;
		BrickStateData prevBrickStateData = brick.stateData;
		_prevFloating = brick.floating;
		
		// And destroy current brick
		Singleton<BrickManager>.Instance.RemoveBrick(Singleton<BrickManager>.Instance.currentBrick);
		
		// Spawning is paused so the manager does not bring in a brick during the wait; any brick
		// that still appears is removed after it.
		Singleton<BrickManager>.Instance.PauseSpawn();
		
		// Wait for the the explosion

		yield return new WaitForSeconds( 0.4f);
		
		if (Singleton<BrickManager>.Instance.currentBrick != null) {
			Singleton<BrickManager>.Instance.RemoveBrick(Singleton<BrickManager>.Instance.currentBrick);
		}
		
		// The new brick is built only while the state is GAME or INTRO; in any other state the
		// coroutine ends after the removal.
		if (Singleton<StateManager>.Instance.state == "GAME" || Singleton<StateManager>.Instance.state == "INTRO") {

			// Spawn height is the tower height, raised to at least minTowerHeight, plus
			// brickSpawnOffset; for example, height 4, minimum 6 and offset 3 give y = 9.
			float height = Singleton<BrickManager>.Instance.CalculateHeight(true);
			
			if (height < Singleton<SettingsManager>.Instance.minTowerHeight) {
				height = Singleton<SettingsManager>.Instance.minTowerHeight;
			}
			
			height += Singleton<SettingsManager>.Instance.brickSpawnOffset;
			
			Vector3 targetPosition = new Vector3(0, height, 5);
			
			Brick longBrick = Singleton<BrickManager>.Instance.CreateBrick(brickNr, targetPosition, false);
			Singleton<BrickManager>.Instance.currentBrick = longBrick;
			longBrick.floating = _prevFloating;
			
			BrickModifier modify = BrickModifier.NONE;
			int modifyLevel = 0;
			
			// A golden or stabilized brick keeps its state and data, and modify stays NONE, so no
			// size change or new state applies unless a tutorial overrides it below.
			if (prevBrickState == "GOLDEN" || prevBrickState == "STABILIZE") {
				longBrick.ChangeState(prevBrickState, prevBrickStateData);
			} else {
				
				modify = _modifierChanges[level].GetRandomBrickModifier();
				float random = Random.Range(0f,1f);
				
				// The first threshold at or above the draw gives index i, and modifyLevel is level
				// + (i - 3), a shift from -3 to +3. The middle band from 0.25 to 0.75 keeps the
				// level. Example: level 1 and a draw of 0.1 give i = 1, so -1, which is clamped to
				// 0.
				List<float> levelDistribution = new List<float>(new float[] {
					0.05f, 0.13f, 0.25f, 0.75f, 0.87f, 0.95f, 1f });
				
				float chance = 0;
				for (int i=0;i<levelDistribution.Count;i++) {
					chance = levelDistribution[i];
					if (random <= chance) {
						modifyLevel = level + (i - 3);
						break;
					}
				}
				
				if (modifyLevel < 0) {
					modifyLevel = 0;
				} else if (modifyLevel > 3) {
					modifyLevel = 3;
				}
			}
			
			// An active tutorial forces a large stabilized brick at level 3, replacing both any
			// carried state and the random draw.
			if (Singleton<TutorialsManager>.Instance.hasActiveTutorial) {

				modify = BrickModifier.LARGE_PETRIFY;
				modifyLevel = 3;
			}

			Singleton<BrickManager>.Instance.ResumeSpawn();
			
			longBrick.SetUnderControl();
			
			// If the brick should be modified
			bool waitForPowerUpCompleted = false;
			if (modify == BrickModifier.LARGE || modify == BrickModifier.LARGE_PETRIFY || modify == BrickModifier.LARGE_GOLDEN) {
				_EnlargeBrick(longBrick);
				
				waitForPowerUpCompleted = true;
			} else if (modify == BrickModifier.TINY) {

				_ShrinkBrick(longBrick);
				
				waitForPowerUpCompleted = true;
			}
			
			switch (modify) {
				
			case BrickModifier.GOLDEN:
			case BrickModifier.LARGE_GOLDEN:
				
				// Counts an ice brick converted into gold, judged by the state of the replaced
				// brick.
				if (prevBrickState == "ICE") {
					Singleton<VarManager>.Instance.AddToVar<int>("IceBricksTurnedGold", 1);
				}
				
				longBrick.ChangeState("GOLDEN", new GoldenBrickStateData(modifyLevel));
				
				break;
			case BrickModifier.PETRIFY:
			case BrickModifier.LARGE_PETRIFY:
				
				longBrick.ChangeState("STABILIZE", new StabilizeBrickStateData(modifyLevel, 0, false));
				break;
			case BrickModifier.ICE:
				longBrick.ChangeState("ICE", null);
				
				//change image to frozen
				tk2dSpriteAnimator animatedSprite = longBrick.gameObject.GetComponent<tk2dSpriteAnimator>();
				if (animatedSprite != null) {
					tk2dSpriteAnimationClip _clip = animatedSprite.GetClipByName("hitFrozen");
					animatedSprite.Play(_clip);
				} 
				break;
			}
			
			if (!waitForPowerUpCompleted) {
				_OnPowerUpCompleted();
			}
			
			Singleton<ResourceManager>.Instance.InstantiateByName("POOF", longBrick.transform.position, null);
			
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.BRICK_CHANGED, null));
		}

	} // private IEnumerator _DoSpawnNextBrick
	
	private void _EnlargeBrick(Brick brick) {
		
		// Mass is set to a fixed 8 instead of being scaled, whereas _ShrinkBrick halves the
		// current mass; floating holds the brick still during the tween.
		brick.gameObject.rigidbody.mass = 2 * 4;
		brick.floating = true;
		brick.large = true;
		
		Vector3 targetScale = new Vector3(2, 2, 1);
		
		// Completion arrives through this iTweenDelegate component, while the tween is told to
		// call _OnITweenComplete on the brick object once the 0.3 s delay and 0.8 s scale have
		// passed.
		iTweenDelegate _iTweenDelegate = brick.gameObject.AddComponent<iTweenDelegate>();
		_iTweenDelegate.OnComplete += HandleTweenDelegateOnComplete;

		
		Hashtable args = new Hashtable();
		args.Add("scale", targetScale);
		args.Add("time", 0.8f);
		args.Add("delay", 0.3f);
		args.Add("islocal", true);
		args.Add("oncomplete", "_OnITweenComplete");
		args.Add("oncompletetarget", brick.gameObject);
		
		iTween.ScaleTo(brick.gameObject, args);
		
		Singleton<EventManager>.Instance.DispatchEvent(new ShakeEvent(ShakeEvent.START_LARGE_BRICK_SHAKE, null));
	}

	private void _ShrinkBrick(Brick brick) {
		
		float scaleFactor = 0.5f;
		
		// Mass is halved from its current value, for example 4 becomes 2, and the brick scales to
		// half width and height while depth stays 1.
		brick.gameObject.rigidbody.mass *= scaleFactor;
		brick.floating = true;
		brick.tiny = true;
		
		Vector3 targetScale = new Vector3(scaleFactor, scaleFactor, 1);
		
		Hashtable args = new Hashtable();
		
		iTweenDelegate _iTweenDelegate = brick.gameObject.AddComponent<iTweenDelegate>();
		_iTweenDelegate.OnComplete += HandleTweenDelegateOnComplete;

		args.Add("scale", targetScale);
		args.Add("time", 0.8f);
		args.Add("delay", 0.3f);
		args.Add("islocal", true);
		args.Add("oncomplete", "_OnITweenComplete");
		args.Add("oncompletetarget", brick.gameObject);

		iTween.ScaleTo(brick.gameObject, args);
	}

	/// <summary>
	/// Unsubscribes first so this handler runs once per tween, then restores the floating flag
	/// captured from the replaced brick and reports completion.
	/// </summary>
	private void HandleTweenDelegateOnComplete(iTweenDelegate tweenDelegate, GameObject gameObject)
	{
		tweenDelegate.OnComplete -= HandleTweenDelegateOnComplete;

		Brick brick = gameObject.GetComponent<Brick>();
		brick.floating = _prevFloating;

		_OnPowerUpCompleted();
	}

} // public class LongBrickPowerUp : PowerUp

/// <summary>
/// Weighted random picker over BrickModifier values; the weights need not sum to 1 because the draw
/// is scaled by their running total.
/// </summary>
class ModifierDistribution {

	private float _totalChance = 0;
	
	private Dictionary<LongBrickPowerUp.BrickModifier, float> _chances = new Dictionary<LongBrickPowerUp.BrickModifier, float>();

	public void AddChance(LongBrickPowerUp.BrickModifier brickModifier, float chance) {

		_chances[brickModifier] = chance;
		_totalChance += chance;
	}
	
	/// <summary>
	/// Draws a value from 0 to _totalChance and walks the keys in enumeration order, adding weights
	/// until the sum reaches the draw. With the soft table, a draw of 0.6 passes NONE (0.2) and
	/// lands in ICE (0.7). NONE is returned if no running sum reaches the draw.
	/// </summary>
	public LongBrickPowerUp.BrickModifier GetRandomBrickModifier() {

		// Get a number between 0 and _totalChance
		float random = Random.Range(0f, _totalChance);
	
		float range = 0;

		// For all the chances
		foreach(LongBrickPowerUp.BrickModifier modifier in _chances.Keys) {
		
			// Add the value to the range
			range += _chances[modifier];
			
			// If the random number is within the range
			if (range >= random) {
			
				// Return the modifiertype
				return modifier;
			}
		}
		
		return LongBrickPowerUp.BrickModifier.NONE;
	}
}
