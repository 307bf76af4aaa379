/*
 * Schedules, spawns and runs collectible power-ups. Each brick placed in the GAME state is
 * counted, and when the count equals _nextPowerupAmount, a weighted random pick is spawned as a
 * floating object and the threshold moves on. A pickup runs at once if it is instant; otherwise it
 * becomes a UI button that spends one Mana when pressed. Init must run first, START_GAME resets
 * all state, and an Execute that returns false is retried every frame from Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerUpManager : Singleton<PowerUpManager> {

	/// <summary>
	/// Used instead of the normal waits when debugHighPowerupFreq is set, so the first spawn comes
	/// after 1 brick.
	/// </summary>
	const int INITIAL_POWERUP_BRICK_WAIT_DEBUG = 1;
	const int POWERUP_BRICK_WAIT_PER_POWERUP_DEBUG = 4;

	/// <summary>
	/// Bricks before the first spawn. Later gaps are PER_POWERUP divided by the available count,
	/// capped at MAX, plus a random 1 to 4.
	/// </summary>
	const int INITIAL_POWERUP_BRICK_WAIT = 15;
	const int POWERUP_BRICK_WAIT_PER_POWERUP = 40;
	const int MAX_POWERUP_BRICK_WAIT_PER_POWERUP = 20;

	/// <summary>
	/// New buttons start at x BUTTON_X_HIDDEN and are tweened to x 0. Slot n sits at y
	/// BUTTON_Y_START + n * BUTTON_Y_GAP.
	/// </summary>
	const float BUTTON_X_HIDDEN = 130;
	const float BUTTON_X_SHOWN = 0;
	const float BUTTON_Y_START = -100;
	const float BUTTON_Y_GAP = -100;
	
	GameObject _gameWorld;
	GameObject _boostButtonsContainer;
		
	List<PowerUp> _powerUps = new List<PowerUp>();
	public List<PowerUp> powerUps {
		get { return _powerUps; }
	}
	int _initialPowerupBrickWait;
	int _powerupBrickWaitPerPowerup;
	/// <summary>
	/// Brick count at which the next power-up spawns, or -1 when nothing is available and no spawn
	/// is scheduled.
	/// </summary>
	int _nextPowerupAmount = INITIAL_POWERUP_BRICK_WAIT;
	int _bricksPlaced;
	
	Dictionary<string, PowerUp> _powerUpMap = new Dictionary<string, PowerUp>();
	List<PowerUp> _availablePowerUps = new List<PowerUp>();
	/// <summary>
	/// Pool that picks are drawn from without repeats. When it is null or empty, it is refilled
	/// from _availablePowerUps on the next pick.
	/// </summary>
	List<PowerUp> _allowedPowerUps;
	/// <summary>
	/// Collected non-instant power-ups held as buttons. When trimming, index 0 here is paired with
	/// _powerUpButtons[0].
	/// </summary>
	List<PowerUp> _pickedPowerUps = new List<PowerUp>();
	List<PowerUp> _floatingPowerUps = new List<PowerUp>();
	/// <summary>
	/// Power-ups started from a button that have not yet raised Completed. While any exist, further
	/// presses are ignored.
	/// </summary>
	List<PowerUp> _activePowerUps = new List<PowerUp>();
	
	List<GameObject> _powerUpButtons = new List<GameObject>();

	/// <summary>
	/// Set and cleared by cast and intro events. While any of these is true, button presses are
	/// ignored.
	/// </summary>
	bool _playerCasting;
	bool _enemyCasting;
	bool _enemyIntroActive;
	
	/// <summary>
	/// Power-up whose Execute returned false. Update calls it again each frame until it returns
	/// true.
	/// </summary>
	PowerUp _pendingPowerup;
	
	public bool powerUpActive {
		get { return _activePowerUps.Count > 0; }
	}
	public bool powerUpButtonsAvailable {
		get { return _powerUpButtons.Count > 0; }
	}

	void Start() {
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Chooses debug or normal spawn spacing and subscribes the handlers. It must be called before
	/// play, because the game world and button container are looked up here.
	/// </summary>
	public void Init() {

		if (SettingsManager.Instance.debugHighPowerupFreq) {
			_initialPowerupBrickWait = INITIAL_POWERUP_BRICK_WAIT_DEBUG;
			_powerupBrickWaitPerPowerup = POWERUP_BRICK_WAIT_PER_POWERUP_DEBUG;
		} else {
			_initialPowerupBrickWait = INITIAL_POWERUP_BRICK_WAIT;
			_powerupBrickWaitPerPowerup = POWERUP_BRICK_WAIT_PER_POWERUP;
		}
		
		_nextPowerupAmount = _initialPowerupBrickWait;

		EventManager.Instance.AddEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
		EventManager.Instance.AddEventListener(GameEvent.START_GAME, _HandleGameStart);
		EventManager.Instance.AddEventListener(CastEffectEvent.CAST_EFFECT_STARTED, _HandleCastEffectStart);
		EventManager.Instance.AddEventListener(CastEffectEvent.CAST_EFFECT_COMPLETE, _HandleCastEffectComplete);
		EventManager.Instance.AddEventListener(GameEvent.ENEMY_CAST_SEQUENCE_START, _HandleEnemyCastStart);
		EventManager.Instance.AddEventListener(GameEvent.ENEMY_CAST_SEQUENCE_DONE, _HandleEnemyCastDone);
		EventManager.Instance.AddEventListener(EnemyEvent.INTRODUCTION_START, _HandleIntroductionStart);
		EventManager.Instance.AddEventListener(EnemyEvent.INTRODUCTION_STOP, _HandleIntroductionStop);
		
		_gameWorld = GameObject.Find("GameWorld");
		_boostButtonsContainer = GameObject.Find("PowerupButtons");
	}
	
	void OnDestroy() {
		if (EventManager.exists) {
			EventManager.Instance.RemoveEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
			EventManager.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleGameStart);
			EventManager.Instance.RemoveEventListener(CastEffectEvent.CAST_EFFECT_STARTED, _HandleCastEffectStart);
			EventManager.Instance.RemoveEventListener(CastEffectEvent.CAST_EFFECT_COMPLETE, _HandleCastEffectComplete);
			EventManager.Instance.RemoveEventListener(GameEvent.ENEMY_CAST_SEQUENCE_START, _HandleEnemyCastStart);
			EventManager.Instance.RemoveEventListener(GameEvent.ENEMY_CAST_SEQUENCE_DONE, _HandleEnemyCastDone);
			EventManager.Instance.RemoveEventListener(EnemyEvent.INTRODUCTION_START, _HandleIntroductionStart);
			EventManager.Instance.RemoveEventListener(EnemyEvent.INTRODUCTION_STOP, _HandleIntroductionStop);
		}
		
		for (int i = 0; i < _powerUps.Count; i++) {
			_powerUps[i].OnDestroy();
		}		
	}

	public void RegisterPowerUp(PowerUp powerUp) {
		_powerUps.Add(powerUp);
		_powerUpMap[powerUp.id] = powerUp;
	}
	
	/// <summary>
	/// Returns to a fresh-game state: it drops the availability subscriptions (START_GAME adds them
	/// back), cleans up active power-ups, destroys all buttons, empties the tracking lists and
	/// reschedules the first spawn.
	/// </summary>
	public void Reset() {
		
		_playerCasting = false;
		_enemyCasting = false;
		_enemyIntroActive = false;
		_pendingPowerup = null;
		
		for (int i = 0; i < _powerUps.Count; i++) {
			_powerUps[i].AvailabilityChanged -= _HandlePowerUpAvailabiltyChanged;
		}
		
		if (_activePowerUps != null) {
			foreach (PowerUp p in _activePowerUps) {
				_CleanUpPowerup(p);
			}
		}

		if (_powerUpButtons != null) {
			// Iterates over a copy, because removing from _powerUpButtons while enumerating it
			// would throw.
			var tmpButtons = new List<GameObject>(_powerUpButtons);
			foreach (GameObject b in tmpButtons) {
				_powerUpButtons.Remove(b);
				UIDelegateButton db = b.GetComponent<UIDelegateButton>();
				db.Release -= HandlePowerupButtonPressed;
				Destroy(b);
			}
		}
		
		if (_activePowerUps != null) {
			foreach (PowerUp p in _activePowerUps) {
				p.Completed -= _HandlePowerUpCompleted;
			}
		}
		
		_pickedPowerUps = new List<PowerUp>();
		_floatingPowerUps = new List<PowerUp>();
		_activePowerUps = new List<PowerUp>();

		_UpdateAvailablePowerUps();
		
		_bricksPlaced = 0;
		// With something available, the first spawn comes after _initialPowerupBrickWait bricks;
		// otherwise -1 leaves nothing scheduled.
		if (_availablePowerUps.Count > 0) {
			_nextPowerupAmount = _initialPowerupBrickWait;
		} else {
			_nextPowerupAmount = -1;
		}

		_allowedPowerUps = null;

		GameObject floor = GameObject.Find("/GameWorld/Floor");
		floor.transform.localPosition = new Vector3(0, 0, 5);
		iTween.Stop(floor);
		GameObject cameraContainer = GameObject.Find("/CameraContainer");
		iTween.Stop(cameraContainer);
		EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.STOP_HEAD_START, null));
		Singleton<VarManager>.Instance.SetVar<int>("MaxPowerupLevelUsed", -1);
	}
	
	/// <summary>
	/// Tracking the power-up in _floatingPowerUps keeps it from being picked again while it is on
	/// screen.
	/// </summary>
	public GameObject SpawnFloatingPowerup(PowerUp powerUp) {
		_floatingPowerUps.Add(powerUp);
		GameObject floatingPowerup = Singleton<ResourceManager>.Instance.InstantiateByName("FLOATING_POWER_UP", new Vector3(0, 0, 1), _gameWorld);
		floatingPowerup.GetComponent<FloatingPowerUp>().powerUp = powerUp;
		return floatingPowerup;
	}

	public PowerUp GetPowerUpById(string id) {
		if (_powerUpMap.ContainsKey(id)) {
			return _powerUpMap[id];
		}
		return null;
	}
	
	public void HandleFloatingPowerOutOfScreen(PowerUp powerUp) {
		_floatingPowerUps.Remove(powerUp);
		EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.POWERUP_DESPAWNED, powerUp.id));
	}
	
	public void HandleFloatingPowerUpPickup(PowerUp powerUp, Vector3 pickupPos) {
		_floatingPowerUps.Remove(powerUp);
		_AddPowerUp(powerUp, pickupPos);
	}
	
	void Update() {
		if (_pendingPowerup != null) {
			_ExecutePowerup(_pendingPowerup);
		}
	}
	
	void _CleanUpPowerup(PowerUp powerup) {
		powerup.Disable();
		powerup.Completed -= _HandlePowerUpCompleted;
		powerup.AvailabilityChanged -= _HandlePowerUpAvailabiltyChanged;
		powerup.Cleanup();
	}

	/// <summary>
	/// Instant power-ups run immediately with no button and no Mana cost; the others are enabled
	/// and wait as a button. POWERUP_ACQUIRED fires in both cases.
	/// </summary>
	void _AddPowerUp(PowerUp powerUp, Vector3 pickupPos) {	
		powerUp.pickupPosition = pickupPos;
		if (powerUp.instant) {
			powerUp.Enable();
			_ExecutePowerup(powerUp);
		} else {
			_pickedPowerUps.Add(powerUp);
			powerUp.Enable();
			_AddNewPowerupButton(powerUp);
		}
		EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.POWERUP_ACQUIRED, powerUp.id));
	}
	
	void _AddNewPowerupButton(PowerUp powerUp) {
		GameObject powerupButton = Singleton<ResourceManager>.Instance.InstantiateByName(powerUp.id + PowerUp._BUTTON);

		powerupButton.transform.parent = _boostButtonsContainer.transform;
		powerupButton.transform.localScale = new Vector3(1, 1, 1);
		powerupButton.AddComponent<PowerUpButton>();
		_powerUpButtons.Add(powerupButton);
		UIDelegateButton button = powerupButton.GetComponent<UIDelegateButton>();
		button.SetData(powerUp);
		button.Release += HandlePowerupButtonPressed;

		// remove to many powerups
		while (_pickedPowerUps.Count > 1 + Singleton<VarManager>.Instance.GetVar<int>("AdditionalPowerupSlot")) {
			
			// At most 1 + AdditionalPowerupSlot power-ups are held. With 0 extra slots, a second
			// pickup drops the oldest entry and the button at the same index.
			PowerUp oldestPickedPowerUp = _pickedPowerUps[0];
			_pickedPowerUps.RemoveAt(0);
			EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.POWERUP_REPLACED, oldestPickedPowerUp.id));

			GameObject rb = _powerUpButtons[0];
			button = rb.GetComponent<UIDelegateButton>();
			button.Release -= HandlePowerupButtonPressed;
			_powerUpButtons.RemoveAt(0);
			Destroy(rb);
		}
		
		// Placed at the last slot. For example, with 2 buttons y = -100 + 1 * -100 = -200 at x
		// 130, before _PositionButtons slides it in.
		powerupButton.transform.localPosition = new Vector3(BUTTON_X_HIDDEN, BUTTON_Y_START + Mathf.Max(0, _powerUpButtons.Count - 1) * BUTTON_Y_GAP, 0);

		EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.POWERUP_TRAIL_TARGET_CREATED, powerupButton));
		_PositionButtons();
	}
	
	/// <summary>
	/// Advances the threshold by min(perPowerup / available, 20) + Random.Range(1,5), using integer
	/// division. For example, 40 with 3 available gives 13 + 1..4 more bricks; with 1 available,
	/// the 40 is capped at 20. From -1 it restarts at the current brick count.
	/// </summary>
	void _UpdateNextPowerupAmount() {
		if (_availablePowerUps.Count > 0) {
			if (_nextPowerupAmount == -1) {
				_nextPowerupAmount = _bricksPlaced;
			}
			_nextPowerupAmount += Mathf.Min(_powerupBrickWaitPerPowerup / _availablePowerUps.Count, MAX_POWERUP_BRICK_WAIT_PER_POWERUP) + UnityEngine.Random.Range(1,5);
		} else {
			_nextPowerupAmount = -1;
		}
	}

	/// <summary>
	/// Counts only bricks placed in the GAME state and outside tutorials that disable power-ups.
	/// The count must equal the threshold exactly to trigger a spawn.
	/// </summary>
	void _HandleBrickPlaced(BaseEvent evt) {
		if (StateManager.Instance.state != "GAME") {
			return;
		}
		if (TutorialsManager.Instance.hasActiveTutorial && !TutorialsManager.Instance.currentTutorial.powerupsEnabled) {
			return;
		}
		
		_bricksPlaced += 1;
		if (_bricksPlaced == _nextPowerupAmount && _availablePowerUps.Count > 0) {
			_SpawnFloatingPowerUp();
			_UpdateNextPowerupAmount();
		}
	}
	
	void _HandleEnemyCastStart(BaseEvent evt) {
		_enemyCasting = true;
	}
	
	void _HandleEnemyCastDone(BaseEvent evt) {
		_enemyCasting = false;
	}
	
	void _HandleCastEffectStart(BaseEvent evt) {
		_playerCasting = true;
	}
	
	void _HandleCastEffectComplete(BaseEvent evt) {
		_playerCasting = false;
	}

	void _HandleIntroductionStart(BaseEvent evt) {
		_enemyIntroActive = true;
	}
	
	void _HandleIntroductionStop(BaseEvent evt) {
		_enemyIntroActive = false;
	}

	void _HandleGameStart(BaseEvent evt) {
		
		Reset();

		for (int i = 0; i < _powerUps.Count; i++) {
			_powerUps[i].AvailabilityChanged += _HandlePowerUpAvailabiltyChanged;
		}
		
		// cheat to start game with powerup (only if no tutorial)
		if (Singleton<VarManager>.Instance.GetVar<bool>("PowerupAtStart") && !TutorialsManager.Instance.hasActiveTutorial) {
			PowerUp powerUp = _PickRandomPowerUp();
			if (powerUp != null) {
				_AddPowerUp(powerUp, new Vector3(0, 0, 0));
			}
		}
	}
	
	void _HandleHeadStartComplete() {
		BrickManager.Instance.ResumeSpawn();
		EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.STOP_HEAD_START, EffectEvent.NATURAL));
	}

	/// <summary>
	/// Starts a held power-up only in GAME or INTRO, when none is active, no cast or enemy intro is
	/// running, and Mana is above 0. With no Mana it only dispatches USE_DEPLETED_MANA and keeps
	/// the button.
	/// </summary>
	void HandlePowerupButtonPressed(UIDelegateButton uiDelegateButton, object data) {
		if (StateManager.Instance.state != "GAME" && StateManager.Instance.state != "INTRO") {
			return;
		}
		
		if (_activePowerUps.Count > 0 || _playerCasting || _enemyCasting || _enemyIntroActive) {
			return;
		}
		
		if (Singleton<VarManager>.Instance.GetVar<int>("Mana") <= 0) {
			EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.USE_DEPLETED_MANA, null));
			return;
		}
		
		uiDelegateButton.Release -= HandlePowerupButtonPressed;
		PowerUp powerUp = (PowerUp)data;
		powerUp.Completed += _HandlePowerUpCompleted;
		
		_activePowerUps.Add(powerUp);
		// Removed from the list before _PositionButtons so the remaining buttons close the gap.
		_powerUpButtons.Remove(uiDelegateButton.gameObject);
		_ExecutePowerup(powerUp);

		Singleton<VarManager>.Instance.AddToVar<int>("Mana", -1);
		Singleton<VarManager>.Instance.AddToVar<int>("ManaUsed", 1);
		
		_PositionButtons();
		_pickedPowerUps.Remove(powerUp);
		Destroy(uiDelegateButton.gameObject);
	}
	
	void _HandlePowerUpAvailabiltyChanged(PowerUp powerUp) {
		_UpdateAvailablePowerUps();
	}
	
	/// <summary>
	/// A true result means done: the power-up is disabled and any pending retry is cleared. A false
	/// result keeps it pending for Update.
	/// </summary>
	void _ExecutePowerup(PowerUp powerUp) {
		if (powerUp.Execute()) {
			powerUp.Disable();
			_pendingPowerup = null;
		} else {
			_pendingPowerup = powerUp;
		}
	}
	
	void _HandlePowerUpCompleted(PowerUp powerUp) {
		powerUp.Completed -= _HandlePowerUpCompleted;
		_activePowerUps.Remove(powerUp);
	}

	/// <summary>
	/// Tweens each button, in list order, to x 0 and its slot y over 0.2 s. For example, the third
	/// goes to y -300.
	/// </summary>
	void _PositionButtons() {
		
		int i = 0;
		foreach (GameObject button in _powerUpButtons) {
			Vector3 pos = button.transform.localPosition;
			pos.z = 0.0f;
			button.transform.localPosition = pos;

			Hashtable posParams = new Hashtable();
			posParams.Add("time", 0.2f);
			posParams.Add("islocal", true);
			posParams.Add("x", 0f);
			posParams.Add("y", BUTTON_Y_START + i * BUTTON_Y_GAP);
			posParams.Add("easetype", "easeInBack");
			iTween.MoveTo(button, posParams);

			++i;
		}
	}
	
	void _SpawnFloatingPowerUp() {
		PowerUp powerUp = _PickRandomPowerUp();
		if (powerUp != null) {
			SpawnFloatingPowerup(powerUp);
		}
	}
	
	/// <summary>
	/// Weighted pick: each allowed power-up's index is added spawnProbabilityWeight times, so
	/// weights 2 and 1 give [0,0,1] and a 2 in 3 chance for the first. A weight of 0 is never
	/// picked. The result leaves the pool, and null means nothing qualifies.
	/// </summary>
	PowerUp _PickRandomPowerUp() {
		_UpdateAllowdPowerUps();
		ArrayList temporayPool = new ArrayList();
		for (int i = 0; i < _allowedPowerUps.Count; i++) {
			PowerUp p = _allowedPowerUps[i];
			for (int j = 0; j < p.spawnProbabilityWeight; j++) {
				temporayPool.Add(i);
			}
		}
		PowerUp res = null;
		if (_allowedPowerUps.Count > 0 && temporayPool.Count > 0) {
			int randIdx = (int) temporayPool[UnityEngine.Random.Range(0,temporayPool.Count)];
			res = _allowedPowerUps[randIdx];
		}
		if(res != null){
			_allowedPowerUps.Remove(res);
		}
		return res;
	}
	
	/// <summary>
	/// Refills an empty pool from the available power-ups. A LastBoughtPowerUp var, cleared once
	/// read, replaces the pool with only that power-up. Otherwise held, floating and active
	/// power-ups are filtered out. If this empties a pool that was not just refilled, the method
	/// calls itself once to refill.
	/// </summary>
	void _UpdateAllowdPowerUps() {
		bool unlimiteAllowedPowerUpWasEmpty = false;
		if (_allowedPowerUps == null || _allowedPowerUps.Count == 0) {
			_UpdateAvailablePowerUps();
			_allowedPowerUps = new List<PowerUp>(_availablePowerUps);
			unlimiteAllowedPowerUpWasEmpty = true;
		}
		string lastBoughtPowerup = Singleton<VarManager>.Instance.GetVar<string>("LastBoughtPowerUp");
		Singleton<VarManager>.Instance.SetVar<string>("LastBoughtPowerUp",string.Empty);
		PowerUp powerUp = PowerUpManager.Instance.GetPowerUpById(lastBoughtPowerup);
		if (powerUp != null){
			_allowedPowerUps = new List<PowerUp>();
			_allowedPowerUps.Add(powerUp);
			return;
		}
		
		List<PowerUp> newAllowedList = new List<PowerUp>();
		foreach(PowerUp p in _allowedPowerUps){
			if (!_pickedPowerUps.Contains(p) && !_floatingPowerUps.Contains(p) && !_activePowerUps.Contains(p)){
				newAllowedList.Add(p);
			}
		}
		_allowedPowerUps = newAllowedList;
		if (unlimiteAllowedPowerUpWasEmpty && _allowedPowerUps.Count == 0) {
			return;
		}
		
		if (_allowedPowerUps.Count == 0){
			_UpdateAllowdPowerUps();
		}
	}
	
	string _DebugArrayList(ArrayList list) {
		string res = string.Empty;
		foreach (object o in list) {
			res += o.ToString() + ",";
		}
		return res;
	}
	
	/// <summary>
	/// A power-up counts as available when the int VarManager keeps under its id is 0 or more and
	/// isAvailable is true. If no spawn is scheduled (-1), one is scheduled now.
	/// </summary>
	void _UpdateAvailablePowerUps() {
		_availablePowerUps = new List<PowerUp>();
		for (int i = 0; i < _powerUps.Count; i++) {
			if (Singleton<VarManager>.Instance.GetVar<int>(_powerUps[i].id) >= 0 && _powerUps[i].isAvailable) {
				_availablePowerUps.Add(_powerUps[i]);
			}
		}
		
		if (_nextPowerupAmount == -1) {
			_UpdateNextPowerupAmount();
		}
	}
}
