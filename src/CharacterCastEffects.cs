/*
 * Shows the character's spell visuals and reports when they finish. Power-up, undo and
 * enemy-blocker events first move the effects container beside the character, on the side given by
 * the positioner's flipped flag, and dispatch start events. After 0.3 seconds an Invoke creates
 * the visuals. Power-ups escalate by level and finish only when the lightning timer, sky gradient
 * and clouds have all reported done, tracked by three flags. Undo and blocker casts draw one bolt
 * for 0.2 seconds and then dispatch CAST_EFFECT_COMPLETE. Update keeps each live bolt's start on
 * the container as the character moves.
 */
using UnityEngine;
using System.Collections;

public class CharacterCastEffects : MonoBehaviour {
	// Caller - FloatingCharacter
	#region
	private FloatingCharacterPositioner positioner;
	#endregion
	
	// Internal
	#region

	private GameObject castEffectsContainer;
	private GameObject rays;

	/// <summary>
	/// Power-up bolts end this far above the container and are spread across this horizontal width.
	/// </summary>
	static private float _LIGHTNING_HEIGHT = 20;
	static private float _LIGHTNING_WIDTH = 15;
	
	private ArrayList _lightningObjects;
	private int _powerUpLevel;

	private GameObject _undoneBrick;
	private GameObject _undoLightningObject;

	/// <summary>
	/// Each flag is false only while its part of a power-up effect is running; CAST_EFFECT_COMPLETE
	/// waits until all three are true.
	/// </summary>
	private bool lightningDone = true;
	private bool gradientDone = true;
	private bool cloudsDone = true;


	private void Start() {

		_lightningObjects = new ArrayList();

		positioner = gameObject.GetComponent<FloatingCharacterPositioner>();

		castEffectsContainer = ZentaVel.FindChildByName(gameObject, "CastEffectsContainer");
		rays = ZentaVel.FindChildByName(castEffectsContainer, "Rays");
		
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.POWERUP_USED, _handlePowerUpUsed);
		Singleton<EventManager>.Instance.AddEventListener(CastEffectEvent.DARK_SKY_DONE, _HandleSkyGradientDone);
		Singleton<EventManager>.Instance.AddEventListener(CastEffectEvent.DARK_CLOUDS_DONE, _HandleCloudsDone);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.UNDO_USED, _HandleUndoUsed);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.ENEMY_BLOCKER_USED, _HandleEnemyBlockerUsed);
	}
	#endregion

	private void OnDestroy() {
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.POWERUP_USED, _handlePowerUpUsed);
			Singleton<EventManager>.Instance.RemoveEventListener(CastEffectEvent.DARK_SKY_DONE, _HandleSkyGradientDone);
			Singleton<EventManager>.Instance.RemoveEventListener(CastEffectEvent.DARK_CLOUDS_DONE, _HandleCloudsDone);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.UNDO_USED, _HandleUndoUsed);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.ENEMY_BLOCKER_USED, _HandleEnemyBlockerUsed);
		}

		_RemoveLightnings();
	}
	
	private void _handlePowerUpUsed(BaseEvent evt) {
		castEffectsContainer.transform.localPosition = new Vector3((positioner.flipped ? -0.25f : 0.6f), 0.65f, 0);

		string powerUpId = ((string)evt.data);
		// evt.data must be the power-up id string. The level stored here decides how much
		// _CreateLightning draws.
		_powerUpLevel = Singleton<PowerUpManager>.Instance.GetPowerUpById(powerUpId).level;
		
		Singleton<EventManager>.Instance.DispatchEvent(new CastEffectEvent(CastEffectEvent.CAST_EFFECT_STARTED, _powerUpLevel));
		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.POWER_UP_CAST_STARTED, _powerUpLevel));
		
		Invoke("_CreateLightning", 0.3f);
	}

	private void _HandleUndoUsed(BaseEvent evt) {

		castEffectsContainer.transform.localPosition = new Vector3((positioner.flipped ? -1 : 1.4f), 0.1f, 0);
		
		Singleton<EventManager>.Instance.DispatchEvent(new CastEffectEvent(CastEffectEvent.CAST_EFFECT_STARTED));
		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.UNDO_CAST_STARTED));
		
		// Undo events carry a Brick, and its GameObject is the bolt target.
		_undoneBrick = ((Brick)evt.data).gameObject;

		Invoke("_CreateUndoLightning", 0.3f);
	}

	private void _CreateUndoLightning() {

		// If the brick is gone when the 0.3 s delay ends, nothing is drawn. Removal is still
		// scheduled, so CAST_EFFECT_COMPLETE is still dispatched.
		if(_undoneBrick != null) {
			_undoLightningObject = Singleton<ResourceManager>.Instance.InstantiateByName("LIGHTNING", new Vector3(0, 0, 6));

			Lightning lightning = _undoLightningObject.GetComponent<Lightning>();
			lightning.segments = 10;
			lightning.startWidth = 0.4f;
			lightning.endWidth = 0.4f;			
			lightning.range = 0.6f;
			// Update refreshes only the start, so the bolt stays anchored on the brick while its
			// start follows the container.
			lightning.start = castEffectsContainer.transform.position;
			lightning.end = _undoneBrick.transform.position;

			// draw flash on target brick
			GameObject flash = Singleton<ResourceManager>.Instance.InstantiateByName("CAST_BLAST_EFFECT", _undoneBrick.transform.position, castEffectsContainer);
			flash.transform.localScale = new Vector3(0.5f, 0.5f, 1);

			// particle effect on target brick
			Singleton<ResourceManager>.Instance.InstantiateByName("UNDO_PARTICLE", _undoneBrick.transform.position);
		}

		Invoke("_RemoveUndoLightning", 0.2f);
	}

	private void _RemoveUndoLightning() {
		if(_undoLightningObject != null) {
			Destroy(_undoLightningObject);
		}

		Singleton<EventManager>.Instance.DispatchEvent(new CastEffectEvent(CastEffectEvent.CAST_EFFECT_COMPLETE));
	}

	private void _HandleEnemyBlockerUsed(BaseEvent evt) {

		castEffectsContainer.transform.localPosition = new Vector3((positioner.flipped ? -1 : 1.4f), 0.1f, 0);
		
		Singleton<EventManager>.Instance.DispatchEvent(new CastEffectEvent(CastEffectEvent.CAST_EFFECT_STARTED));
		Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.UNDO_CAST_STARTED));
		
		// Blocker events carry a GameObject; the bolt's target is read from EnemyManager when the
		// bolt is created.
		_undoneBrick = (GameObject) evt.data;
		
		Invoke("_CreateEnemyBlockerLightning", 0.3f);
	}
	
	private void _CreateEnemyBlockerLightning() {
		
		var enemy = Singleton<EnemyManager>.Instance.currentEnemy;
		
		// With no current enemy no bolt is drawn, yet the completion is still scheduled below.
		if(enemy != null) {
			_undoLightningObject = Singleton<ResourceManager>.Instance.InstantiateByName("LIGHTNING", new Vector3(0, 0, 6));
			
			Lightning lightning = _undoLightningObject.GetComponent<Lightning>();
			Vector3 enemyPos = enemy.enemyPosition;
			

			lightning.segments = 10;
			lightning.startWidth = 0.4f;
			lightning.endWidth = 0.4f;			
			lightning.range = 0.6f;
			lightning.start = castEffectsContainer.transform.position;
			lightning.end = enemyPos;
		}
		
		Invoke("_RemoveUndoLightning", 0.2f);
	}
	
	private void Update() {
		int i = 0;

		// Recomputes each bolt's end every frame with the same spread as _CreateLightning, so the
		// fan follows the container. i also advances past destroyed entries, which keeps the
		// spacing stable.
		foreach(GameObject currentLightningObject in _lightningObjects) {
			if(currentLightningObject != null) {
				Lightning lightning = currentLightningObject.GetComponent<Lightning>();

				Vector3 endPosition = castEffectsContainer.transform.position;
				endPosition.y += _LIGHTNING_HEIGHT;

				if(_lightningObjects.Count > 1) {
					endPosition.x += -(_LIGHTNING_WIDTH / 2) + i * (_LIGHTNING_WIDTH / (_lightningObjects.Count - 1));
				}

				lightning.start = castEffectsContainer.transform.position;
				lightning.end = endPosition;
			}

			i++;
		}

		if(_undoLightningObject != null) {
			Lightning lightning = _undoLightningObject.GetComponent<Lightning>();
			lightning.start = castEffectsContainer.transform.position;
		}
	}

	private void _CreateLightning() {
		int lightningCount = 0;


		rays.SetActive(true);
		
		// Levels stack: level 0 shows only the rays, 1 adds a blast, and 2 adds one straight bolt.
		// Level 3 or more adds the dark sky, clouds when high quality is on, and three bolts.
		if(_powerUpLevel >= 1) {
			Singleton<ResourceManager>.Instance.InstantiateByName("CAST_BLAST_EFFECT", castEffectsContainer.transform.position, castEffectsContainer);
		}

		if(_powerUpLevel >= 2) {
			lightningCount = 1;
		}
		if(_powerUpLevel >= 3) {
			if(Singleton<VarManager>.Instance.GetVar<bool>("HIGH_QUALITY")) {	// do this only if high quality is available
				// Clouds are awaited only when requested here. Otherwise cloudsDone stays true and
				// completion does not wait for a DARK_CLOUDS_DONE that never comes.
				cloudsDone = false;
				Singleton<EventManager>.Instance.DispatchEvent(new CastEffectEvent(CastEffectEvent.DARK_CLOUDS));
			}

			gradientDone = false;
			Singleton<EventManager>.Instance.DispatchEvent(new CastEffectEvent(CastEffectEvent.DARK_SKY));
			
			lightningCount = 3;
		}
		
		if(lightningCount > 0) {
			for(int i = 0; i < lightningCount; i++) {
				GameObject lightningObject = Singleton<ResourceManager>.Instance.InstantiateByName("LIGHTNING", new Vector3(0, 0, 6));
				
				Lightning lightning = lightningObject.GetComponent<Lightning>();
				lightning.segments = 25;
				lightning.startWidth = 0.2f;
				lightning.endWidth = 0.8f;			
				lightning.range = 0.6f;
				lightning.start = castEffectsContainer.transform.position;

				Vector3 endPosition = castEffectsContainer.transform.position;
				endPosition.y += _LIGHTNING_HEIGHT;

				if(lightningCount > 1) {
					// With three bolts the step is 15 / 2 = 7.5, so the x offsets are -7.5, 0 and
					// 7.5. A single bolt skips this, which avoids dividing by zero.
					endPosition.x += -(_LIGHTNING_WIDTH / 2) + i * (_LIGHTNING_WIDTH / (lightningCount - 1));
				}
				lightning.end = endPosition;
								
				_lightningObjects.Add(lightningObject);
			}
		}

		lightningDone = false;
		// The bolts and rays last 0.5 seconds before _EffectDone removes them.
		Invoke("_EffectDone", 0.5f);
	}
	
	protected void _EffectDone() {
		rays.SetActive(false);
		_RemoveLightnings();

		lightningDone = true;

		_CheckEffectsDone();
	}
	
	private void _RemoveLightnings() {
		// The list is null until Start runs, and OnDestroy also calls this.
		if(_lightningObjects != null) {
			foreach(GameObject lightningObject in _lightningObjects) {
				if(lightningObject != null) {
					Destroy(lightningObject);
				}
			}
			
			// A fresh list empties the set that Update iterates.
			_lightningObjects = new ArrayList();
		}
	}

	private void _HandleSkyGradientDone(BaseEvent evt) {
		gradientDone = true;

		_CheckEffectsDone();
	}

	private void _HandleCloudsDone(BaseEvent evt) {
		cloudsDone = true;

		_CheckEffectsDone();
	}

	private void _CheckEffectsDone() {
		Debug.Log("_CheckEffectsDone " + cloudsDone +  " " + gradientDone + " " + lightningDone);
		// Below level 3 the sky and cloud flags stay true, so completion fires as soon as
		// _EffectDone runs.
		if(cloudsDone && gradientDone && lightningDone) {
			Singleton<EventManager>.Instance.DispatchEvent(new CastEffectEvent(CastEffectEvent.CAST_EFFECT_COMPLETE));
		}
	}
}
