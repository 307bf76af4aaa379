/*
 * Runs one enemy-driven event: it spawns an enemy above the tower, waits until the "Height" value
 * reaches eventHeight, may play an introduction, then casts one spell per spawned brick until
 * _maxCastCount casts are done. After the last cast the enemy laughs and moves out, and the event
 * stops. Init must be called after varPicker.selected and eventHeight are set. From then on,
 * global brick, height and end-of-game events drive _CheckEventStatus and _CastSpell. Subclasses
 * add the actual effect by overriding _PrepareExecuteSpell, _ExecuteSpell, _StartEvent,
 * _PauseEvent, _StopEvent and UpdateEvent, and they report the end of their effect through
 * _EventCastDone.
 */
using UnityEngine;

public class InGameEvent : MonoBehaviour {

	public delegate void InGameEventHandler(InGameEvent inGameEvent);
	/// <summary>
	/// OnEnemyMovedOut fires when the enemy finishes moving out after its last cast; OnEventDone
	/// fires from Stop, whether or not the ending was natural.
	/// </summary>
	public event InGameEventHandler OnEnemyMovedOut;
	public event InGameEventHandler OnEventDone;
	
	/// <summary>
	/// Added to a height to place the enemy holder that many units above it.
	/// </summary>
	private const int _EXTRA_EVENT_HEIGHT = 4;
	
	[HideInInspector]
	public int level = 1;
	public VarPicker varPicker = new VarPicker();
	
	/// <summary>
	/// Kept false while the event runs; Cleanup sets it back to true.
	/// </summary>
	protected bool _ready;
	
	public bool ready {
		get { return _ready; }
		set { _ready = value; }
	}
	
	protected bool _showingIntro;
	protected TextBubble _textBubble;
	
	[HideInInspector]
	public float eventHeight;
	private float _enemyStartY;
	protected GameObject _enemyObject;
	private GameObject _enemyHolder;
	private EnemyController _enemy;
	
	private bool __started;
	protected bool _started {
		get { return __started; }
	}
	
	private bool _stopping;
	protected bool _paused;
	private bool _readyToEnd;
	private bool _movedOut;
	
	/// <summary>
	/// Counts only regular casts, not casts caused by a brick change; reaching _maxCastCount starts
	/// the ending sequence.
	/// </summary>
	private int _castCount;
	protected int _maxCastCount;
	
	public Enemy enemy;
	
	/// <summary>
	/// _eventCasting tracks the subclass effect and _enemyCasting tracks the enemy animation;
	/// ENEMY_CAST_SEQUENCE_DONE is dispatched only when both are cleared.
	/// </summary>
	private bool _eventCasting;
	private bool _enemyCasting;
	private bool _feedForwardDone;
	
	/// <summary>
	/// Y value that Update eases the enemy holder toward.
	/// </summary>
	private float _enemyTargetY;
	
	public void Init() {
		// Example: if EnemyBaseLevel is 2 and the "_Count" value for the selected key is 0, level
		// is 3, so by default three regular casts happen.
		level = Singleton<VarManager>.Instance.GetVar<int>("EnemyBaseLevel") + Singleton<VarManager>.Instance.GetVar<int>(varPicker.selected + "_Count") + 1;

		_SetMaxBricks();

		Singleton<EventManager>.Instance.AddEventListener(GameEvent.GAME_OVER, _HandleEnd);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.END_GAME, _HandleEnd);
		
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.INGAME_EVENT_STARTED, varPicker.selected));
		
		ready = false;
		
		_StartFeedForward();
	}
	
	/// <summary>
	/// A natural stop announces INGAME_EVENT_ENDED and resumes brick spawning; game over and end
	/// game pass false and skip both.
	/// </summary>
	public virtual void Stop(bool natural = true) {
		Cleanup(natural);
		
		if(natural) {
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.INGAME_EVENT_ENDED, varPicker.selected + "_End"));
			Singleton<BrickManager>.Instance.ResumeSpawn();
		}
		
		if(OnEventDone != null) {
			OnEventDone(this);
		}
	}
	
	/// <summary>
	/// Forces the cast count to the limit and runs the cast-done handler, so the enemy starts
	/// laughing and the next brick spawn ends the event instead of casting.
	/// </summary>
	public void Block()
	{
		_castCount = _maxCastCount;
		_HandleCastDone();
	}
	
	/// <summary>
	/// Detaches listeners, marks the event as not started, lets the subclass stop its effect, and
	/// destroys the enemy, its holder (after stopping its tweens) and any text bubble.
	/// </summary>
	public void Cleanup(bool natural = true) {
		_RemoveEventListeners();
		
		__started = false;
		
		_StopEvent(natural);
		ready = true;
		_showingIntro = false;
		
		if(_enemy != null) {
			_enemy.OnFeedForwardDone -= _HandleFeedForwardDone;
			_enemy.OnCastDone -= _HandleCastDone;
			_enemy.OnMoveOutDone -= _HandleMoveOutDone;
			_enemy.OnTransformForIntroDone -= _HandleEnemyTransformForIntroDone;
			_enemy.OnTransformAfterIntroDone -= _HandleEnemyTransformAfterIntroDone;
			
			Destroy(_enemy.gameObject);
			_enemy = null;
		}
		
		if(_enemyHolder != null) {
			iTween.Stop(_enemyHolder);
			Destroy(_enemyHolder);
			_enemyHolder = null;
		}
		
		if(_textBubble != null) {
			Destroy(_textBubble.gameObject);
			_textBubble = null;
		}
	}
	
	/// <summary>
	/// Removes listeners even when the component is destroyed without Stop being called.
	/// </summary>
	private void OnDestroy() {
		_RemoveEventListeners();
	}
	
	private void _RemoveEventListeners() {
		// When the EventManager singleton no longer exists, only the enemy and gesture handlers
		// are detached.
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.GAME_OVER, _HandleEnd);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.END_GAME, _HandleEnd);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_CHANGED, _HandleBrickChanged);
			Singleton<EventManager>.Instance.RemoveEventListener("Height", _HandleHeightChanged);
			
			Singleton<EventManager>.Instance.RemoveEventListener(TextBubbleEvent.OPEN_COMPLETED, _HandleTextBubbleOpened);
			Singleton<EventManager>.Instance.RemoveEventListener(TextBubbleEvent.CLOSE_COMPLETED, _HandleTextBubbleClosed);

		}
		if(_enemy != null) {
			_enemy.Stop();
			
			_enemy.OnFeedForwardDone -= _HandleFeedForwardDone;
			_enemy.OnCastDone -= _HandleCastDone;
			_enemy.OnMoveOutDone -= _HandleMoveOutDone;
			// Both cast-start handlers are removed because either one may still be pending.
			_enemy.OnCastExecuteStart -= _HandleCastExecuteStart;
			_enemy.OnCastExecuteStart -= _HandleCastExecuteStartAfterBrickChange;
			
			Destroy(_enemy.gameObject);
			_enemy = null;
		}
		
		FingerGestures.OnGestureEvent -= _HandleTap;
	}
	
	/// <summary>
	/// Default cast limit equals level; subclasses can override this.
	/// </summary>
	protected virtual void _SetMaxBricks() {
		_maxCastCount = level;
	}
	
	private void _StartFeedForward() {
		_SpawnEnemy();
	}
	
	protected virtual void _StartEvent() {
		__started = true;
	}
	
	protected virtual void _PauseEvent() {
		_paused = true;
	}
	
	protected virtual void _ResumeEvent() {
		_paused = false;
		
		_UpdateEnemyPosition();
	}
	
	protected virtual void _StopEvent(bool natural) {	
	}

	/// <summary>
	/// Creates a holder under /GameWorld at y = eventHeight + 4 and z 4, with the enemy prefab
	/// named by varPicker.selected as its child; for example, eventHeight 20 puts the enemy at y
	/// 24.
	/// </summary>
	protected virtual void _SpawnEnemy() {
		_enemyHolder = new GameObject();
		GameObject gameWorld = GameObject.Find("/GameWorld");
		_enemyHolder.transform.parent = gameWorld.transform;
		_enemyHolder.name = "Enemy " + varPicker.selected;
		_enemyStartY = eventHeight + _EXTRA_EVENT_HEIGHT;
		_enemyHolder.transform.position = new Vector3(0, _enemyStartY, 4);
		_enemyTargetY = _enemyStartY;
		
		_enemyObject = Singleton<ResourceManager>.Instance.InstantiateByName(varPicker.selected);
		_enemy = _enemyObject.GetComponent<EnemyController>();
		_enemy.transform.parent = _enemyHolder.transform;
		
		_enemy.OnFeedForwardDone += _HandleFeedForwardDone;
		_enemy.StartFeedForward();
		
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_CHANGED, _HandleBrickChanged);
		Singleton<EventManager>.Instance.AddEventListener("Height", _HandleHeightChanged);
		
		// The event begins both started and paused, so no spell is cast until _CheckEventStatus
		// resumes it.
		_PauseEvent();
		
		_StartEvent();
	}
	
	/// <summary>
	/// Eases the holder by 75% of the remaining gap per second. Example: at y 24 with a target of
	/// 30 and deltaTime 0.02, the holder moves to 24 + 6 × 0.75 × 0.02 = 24.09.
	/// </summary>
	private void Update() {
		if(_enemyHolder != null) {
			Vector3 enemyHolderPosition = _enemyHolder.transform.position;
			if(enemyHolderPosition.y != _enemyTargetY) {
				float enemyYDiff = _enemyTargetY - enemyHolderPosition.y;
				float yMove = 0.75f;

				float yMoveSpeed = enemyHolderPosition.y + enemyYDiff * yMove * Time.deltaTime;

				// The step shrinks as the gap closes, so it snaps to the target once within 0.1;
				// without this, the exact comparison above would never become equal.
				if(Mathf.Abs(yMoveSpeed-_enemyTargetY) < 0.1f) {
					yMoveSpeed = _enemyTargetY;
				}
				
				enemyHolderPosition.y = yMoveSpeed;
				
				_enemyHolder.transform.position = enemyHolderPosition;
			}
		}
		
		UpdateEvent();
	}
	
	protected virtual void UpdateEvent() {
		
	}
	
	/// <summary>
	/// The target follows the tower height plus 4. While paused it never drops below the spawn
	/// height; for example, height 15 gives 19, which is raised to 24 when the start was 24.
	/// </summary>
	private void _UpdateEnemyPosition() {
		if(_enemyHolder != null) {
			_enemyTargetY = Singleton<VarManager>.Instance.GetVar<float>("Height") + _EXTRA_EVENT_HEIGHT;
			if(_paused && _enemyTargetY < _enemyStartY) {
				_enemyTargetY = _enemyStartY;
			}
		}
	}
	
	private void _HandleEnd(BaseEvent evt) {
		Stop(false);
	}

	private void _HandleFeedForwardDone() {
		_enemy.OnFeedForwardDone -= _HandleFeedForwardDone;
		_feedForwardDone = true;
		_CheckEventStatus();
	}
	
	private void _HandleHeightChanged(BaseEvent evt) {
		_CheckEventStatus();
		
		_UpdateEnemyPosition();
	}
	
	private void _HandleBrickPlaced(BaseEvent evt) {
		_CheckEventStatus(true);
	}
	
	private void _HandleBrickSpawned(BaseEvent evt) {
		_CheckEventStatus();
		
		// A spell is cast on each new brick only while the event is not paused.
		if(!_paused) {
			_CastSpell();
		}
	}
	
	private void _HandleBrickChanged(BaseEvent evt) {
		// A brick change matters here only once the last cast is done; it then ends the event.
		if(_readyToEnd) {
			_EndEvent();
			return;
		}
	}
	
	private void _CheckEventStatus(bool onBrickPlaced = false) {
		// Nothing changes while the event is ending or while a power-up is active.
		if(_stopping || Singleton<PowerUpManager>.Instance.powerUpActive) return;
		
		// Resumes only when all three are true: the tower reaches eventHeight, the enemy's
		// feed-forward has finished, and the event is still paused. An introduction starts only on
		// a brick placement, and the event then resumes after the introduction.
		if(Singleton<VarManager>.Instance.GetVar<float>("Height") >= eventHeight && _feedForwardDone && _paused) {
			if(_RequiresIntroduction()) {
				if(!_showingIntro && onBrickPlaced) {
					_StartIntroduction();
				}
			}
			else {
				_ResumeEvent();
			}
		}
	}
	
	private bool _RequiresIntroduction() {
		// The first enemy, compared by reference, skips its introduction during the first-enemy
		// flow once its end count total is above 0. Any other enemy needs an introduction until
		// its INTRODUCTION_SHOWN flag is set.
		if(Singleton<EnemyManager>.Instance.firstEnemy != null && (object)Singleton<EnemyManager>.Instance.firstEnemy == this.enemy &&
			Singleton<EnemyManager>.Instance.inFirstEnemyFlow &&
			Singleton<VarManager>.Instance.GetVar<float>(this.enemy.id + "_End_Count_Total") > 0) return false;
			
		return !Singleton<VarManager>.Instance.GetVar<bool>(this.enemy.id + "INTRODUCTION_SHOWN");
	}
	
	/// <summary>
	/// A regular cast ends the event instead of casting once _readyToEnd is set. Otherwise it
	/// subscribes the matching execute handler, lets the subclass capture the brick, and sets both
	/// casting flags before StartCast so any callback from the enemy sees them set.
	/// </summary>
	protected virtual void _CastSpell(bool brickChanged = false) {
		// failsafe for when simultaneously casting spell in brickchanged and regular handler.
		if(_enemyCasting || _eventCasting) return;
		
		if(!brickChanged) {
			if(_readyToEnd) {
				_EndEvent();
				return;
			}
			_castCount++;
		}

		if(brickChanged) {
			_enemy.OnCastExecuteStart += _HandleCastExecuteStartAfterBrickChange;
		}
		else {
			_enemy.OnCastExecuteStart += _HandleCastExecuteStart;
		}
		
		_PrepareExecuteSpell(brickChanged);
		_enemyCasting = true;
		_eventCasting = true;
		_enemy.OnCastDone += _HandleCastDone;
		_enemy.StartCast();
		_CastSequenceStart();
	}
	
	protected void _CastSequenceStart() {
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ENEMY_CAST_SEQUENCE_START, null));
	}
	
	protected void _EventCastDone() {
		_eventCasting = false;
		_CheckCastSequenceDone();
	}
	
	protected void _CheckCastSequenceDone() {
		if(!_eventCasting && !_enemyCasting) {
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ENEMY_CAST_SEQUENCE_DONE, null));
		}
	}
	
	/// <summary>
	/// Pauses and marks the event as stopping; Stop runs only when the enemy has also moved out,
	/// whichever of the two happens last.
	/// </summary>
	private void _EndEvent() {
		if(_stopping) return;
		
		_PauseEvent();
		_stopping = true;
		_CheckEnemyDone();
	}
	
	protected virtual void _PrepareExecuteSpell(bool brickChanged) {
		
	}
	
	protected virtual void _ExecuteSpell(bool brickChanged) {
		
	}
	
	/// <summary>
	/// Freezes the current brick, spawning and physics, then transforms the enemy; the chain
	/// continues through the bubble opening, a tap, the bubble closing and the reverse transform.
	/// </summary>
	private void _StartIntroduction() {
		_showingIntro = true;
		
		Singleton<EventManager>.Instance.DispatchEvent(new EnemyEvent(EnemyEvent.INTRODUCTION_START, null));
		
		if(Singleton<BrickManager>.Instance.currentBrick != null) {
			Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>().floating = true;
		}
		
		Singleton<BrickManager>.Instance.PauseSpawn();
		
		Singleton<VarManager>.Instance.SetVar<bool>("PHYSICS_PAUSED", true);
		
		_enemy.OnTransformForIntroDone += _HandleEnemyTransformForIntroDone;
		
		_enemy.TransformForIntro();
	}
	
	private void _HandleEnemyTransformForIntroDone() {
		_enemy.OnTransformForIntroDone -= _HandleEnemyTransformForIntroDone;
		_OpenTextBubble();
	}
	
	private void _OpenTextBubble() {
		_textBubble = Singleton<ResourceManager>.Instance.InstantiateByName("TEXT_BUBBLE_ENEMY", new Vector3(), GameObject.Find("Center")).GetComponent<TextBubble>();
		_textBubble.transform.localScale = Vector3.one;
		_textBubble.Init();
		
		_FillTextBubbleContent();
		
		// Keeps the bubble one unit above the enemy while the enemy moves.
		_textBubble.gameObject.GetComponent<ObjectFollower>().FollowObject(_enemyObject, new Vector3(0, 1, 0), new Vector3(0, 1, 0));
		
		// The listener is added before Open so the completion event cannot be missed.
		Singleton<EventManager>.Instance.AddEventListener(TextBubbleEvent.OPEN_COMPLETED, _HandleTextBubbleOpened);
		
		_textBubble.Open();
	}
	
	private void _FillTextBubbleContent() {
		// The first enemy that has never ended shows generic first-enemy texts and leaves
		// INTRODUCTION_SHOWN unset; every other case marks the introduction as shown.
		if(Singleton<EnemyManager>.Instance.firstEnemy != null && 
		   Singleton<EnemyManager>.Instance.firstEnemy.id == this.enemy.id && 
		   Singleton<VarManager>.Instance.GetVar<float>(this.enemy.id + "_End_Count_Total") == 0) {
			// only FIRST enemy is a little bit different
			_textBubble.SetTitle(Singleton<LanguageManager>.Instance.GetById("ENEMY_FIRST"));
			_textBubble.SetTexts(new string[] {Singleton<LanguageManager>.Instance.GetById("ENEMY_FIRSTDESCRIPTION")});
		}
		else {
			_textBubble.SetTitle(Singleton<LanguageManager>.Instance.GetById(this.enemy.id));
	    	_textBubble.SetTexts(new string[] {Singleton<LanguageManager>.Instance.GetById(this.enemy.id + "DESCRIPTION")});
			Singleton<VarManager>.Instance.SetVar<bool>(this.enemy.id + "INTRODUCTION_SHOWN", true);
		}
	}
	
	private void _HandleTextBubbleOpened(BaseEvent evt) {
		Singleton<EventManager>.Instance.RemoveEventListener(TextBubbleEvent.OPEN_COMPLETED, _HandleTextBubbleOpened);
		
		// Taps are listened for only after the bubble has fully opened.
		FingerGestures.OnGestureEvent += _HandleTap;
		
		_enemy.ShowTalking();
	}
	
	private void _HandleTextBubbleClosed(BaseEvent evt) {
		Singleton<EventManager>.Instance.RemoveEventListener(TextBubbleEvent.CLOSE_COMPLETED, _HandleTextBubbleClosed);
		
		_enemy.OnTransformAfterIntroDone += _HandleEnemyTransformAfterIntroDone;
		_enemy.TransformAfterIntro();
	}
	
	private void _HandleEnemyTransformAfterIntroDone() {
		_enemy.OnTransformAfterIntroDone -= _HandleEnemyTransformAfterIntroDone;
		
		if(Singleton<BrickManager>.Instance.currentBrick != null) {
			Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>().floating = false;
		}
		
		Singleton<BrickManager>.Instance.ResumeSpawn();
		
		Singleton<VarManager>.Instance.SetVar<bool>("PHYSICS_PAUSED", false);
		
		_showingIntro = false;
		
		// Resuming after the introduction lets the next spawned brick trigger a cast.
		_ResumeEvent();
		
		Singleton<EventManager>.Instance.DispatchEvent(new EnemyEvent(EnemyEvent.INTRODUCTION_STOP, null));
	}
	
	private void _HandleCastExecuteStart() {
		_enemy.OnCastExecuteStart -= _HandleCastExecuteStart;
		_ExecuteSpell(false);
	}
	
	private void _HandleCastExecuteStartAfterBrickChange() {
		_enemy.OnCastExecuteStart -= _HandleCastExecuteStartAfterBrickChange;
		_ExecuteSpell(true);
	}
	
	private void _HandleCastDone() {
		_enemyCasting = false;
		// When the limit is reached, runs once because of _readyToEnd: it announces
		// ENEMY_CAST_DONE and starts the laugh, whose move-out later calls _HandleMoveOutDone.
		// With a limit of 3, the third regular cast triggers it.
		if(_castCount >= _maxCastCount && !_readyToEnd) {
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.ENEMY_CAST_DONE, null));
			_readyToEnd = true;
			_enemy.OnMoveOutDone += _HandleMoveOutDone;
			_enemy.StartLaughing();
		}
		
		_CheckCastSequenceDone();
	}
	
	private void _HandleMoveOutDone() {
		if(OnEnemyMovedOut != null) {
			OnEnemyMovedOut(this);
		}
		
		// Stop happens here only if _EndEvent has already set _stopping; otherwise the next brick
		// spawn or change ends the event.
		_movedOut = true;
		_CheckEnemyDone();
	}
	
	private void _CheckEnemyDone() {
		if(!_stopping || !_movedOut) return;
		
		Stop();
	}
	
	private void _HandleTap(Gesture gesture) {
		// Taps on objects whose name contains "Button" are ignored, so UI buttons do not dismiss
		// the bubble.
		if(gesture.Selection != null && gesture.Selection.name.Contains("Button")) {
			return;
		}
		
		if(gesture is TapGesture) {
			// Detached first so that a second tap cannot close the bubble again.
			FingerGestures.OnGestureEvent -= _HandleTap;
			
			_enemy.SetNormalState();
			
			Singleton<EventManager>.Instance.AddEventListener(TextBubbleEvent.CLOSE_COMPLETED, _HandleTextBubbleClosed);
			_textBubble.Close();
			
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.TAP, null));
		}
	}
	
	/// <summary>
	/// Valid only while the enemy exists, because cleanup sets _enemy to null.
	/// </summary>
	public Vector3 enemyPosition {
		get {
			return _enemy.transform.position;
		}
	}
}
