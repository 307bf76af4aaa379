/*
 * Drives the checkpoint marker, a row of nineteen diamond sprites that marks the checkpoint height
 * and is recoloured per level and flashed by lightning. Start registers six event handlers and
 * builds the diamonds. Reset and game over put everything back at a low starting height in the
 * level-0 colour. Each CheckpointHeight event, in the INTRO or GAME state, knocks the diamonds
 * aside in a centre-out wave, then after one second snaps the row back, lifts the checkpoint above
 * the new height and tweens it down. The same event may start the level message chain (panel in,
 * coin count, panel out, TOWER_LEVEL_UP_COMPLETED) and shows or fades sun rays.
 */
using UnityEngine;
using System.Collections;

public class Checkpoint : MonoBehaviour {	
	[HideInInspector]
	public int checkpointCount;
	
	private const float _DIAMONDS_SPACING = 1.2f;
	private const float _START_HEIGHT = -2f;
	private const float _START_OFFSET_Y = 20f;
	private const float _DIAMOND_MOVE_DELAY_INCREASE = 0.08f;
	private const float _ALPHA_VALUE = 1f;
	private const float _MESSAGE_DRIFT_TIME = 2.6f;
	private const int _TOWER_LEVEL_WITH_SUNRAYS = 3;
	
	private int _diamondsAmount = 19;
	private ArrayList _diamonds;
	/// <summary>
	/// The diamonds show _currentColor; _targetColor waits to be applied at the next movement
	/// start; _lastTargetColor keeps the latest background-colour target so a revive can restore
	/// it.
	/// </summary>
	private Color _currentColor;
	private Color _targetColor;
	private Color _lastTargetColor;
	
	private DriftingMessagePanel _messagePanel;
	private GameObject _sunRays;
	
	private float _lightningTweenValue = 1f;
	private bool _showLevelMessages = true;
	
	/// <summary>
	/// Setting this repaints every diamond at once through _UpdateColor: 1 shows the current
	/// colour, 0 the fixed lightning colour.
	/// </summary>
	public float lightningTweenValue {
		get {
			return _lightningTweenValue;
		}
		set {
		 	_lightningTweenValue = value;
		 	
		 	_UpdateColor();
		}
	}
	
	void Start() {
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.RESET_GAME, _HandleResetGame);
		Singleton<EventManager>.Instance.AddEventListener("CheckpointHeight", _HandleCheckpointChanged);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.GAME_OVER, _HandleGameOver);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.COLOR_CHANGE, _HandleBackgroundColorChange);
		Singleton<EventManager>.Instance.AddEventListener(CastEffectEvent.DARK_CLOUDS, _HandleDarkClouds);
		Singleton<EventManager>.Instance.AddEventListener(GameEvent.REVIVE_COMPLETE, _HandleReviveComplete);
		
		// Create one long array containing all the diamonds
		_diamonds = new ArrayList();
		for (var i = 0; i < _diamondsAmount; i++) {
			var diamond = Singleton<ResourceManager>.Instance.InstantiateByName("CHECKPOINT_DIAMOND", transform.position, gameObject).GetComponent<tk2dSprite>();
			_diamonds.Add(diamond);
		}
		
		_targetColor = Singleton<ColorManager>.Instance.GetColorForLevel(0, "CHECKPOINT");
		_currentColor = _targetColor;
		
		// Running the reset handler here places the checkpoint at _START_HEIGHT and colours and
		// lays out the freshly created diamonds.
		_HandleResetGame(null);
	}
	
	
	void OnDestroy() {
		if (Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.RESET_GAME, _HandleResetGame);
			Singleton<EventManager>.Instance.RemoveEventListener("CheckpointHeight", _HandleCheckpointChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.GAME_OVER, _HandleGameOver);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.COLOR_CHANGE, _HandleBackgroundColorChange);
			Singleton<EventManager>.Instance.RemoveEventListener(CastEffectEvent.DARK_CLOUDS, _HandleDarkClouds);
			Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.REVIVE_COMPLETE, _HandleReviveComplete);
		}
				
		if(_messagePanel != null) {
			Destroy(_messagePanel.gameObject);
		}
		
		if(_sunRays != null) {
			Destroy(_sunRays);
		}
	}

	// Place the diamonds in line, centered around the main object
	private void _ResetDiamondPositions() {
		var diamondPosition = transform.position;
		// X is absolute, not relative to the checkpoint: with 19 diamonds at spacing 1.2 the first
		// sits at 19*1.2*-0.5+0.6 = -10.8 and the last at -10.8+18*1.2 = 10.8, symmetric about x =
		// 0; y and z come from the checkpoint.
		var firstXPosition = _diamondsAmount * _DIAMONDS_SPACING * -0.5f + 0.6f;
		
		foreach (tk2dSprite diamond in _diamonds) {
			diamondPosition.x = firstXPosition;
			GameObject diamondGameObject = diamond.gameObject;
			diamondGameObject.transform.position = diamondPosition;
			firstXPosition += _DIAMONDS_SPACING;
		}
	}
	
	private void _HandleStartGame(BaseEvent evt) {
		// Reset count on start of game
		checkpointCount = 0;
		
		if (!Singleton<TutorialsManager>.Instance.hasActiveTutorial || Singleton<TutorialsManager>.Instance.currentTutorial.checkpointsEnabled) {
			var pos = transform.position;
			pos.y = Singleton<VarManager>.Instance.GetVar<float>("CheckpointHeight");
			transform.position = pos;
		}
	}
	
	private void _HandleResetGame(BaseEvent evt) {
		// When the remembered colour differs from the target it is also reset to the level-0
		// colour; when they match it keeps its value.
		if(_lastTargetColor != _targetColor) {
			_lastTargetColor = Singleton<ColorManager>.Instance.GetColorForLevel(0, "CHECKPOINT");;
		}
		
		_targetColor = Singleton<ColorManager>.Instance.GetColorForLevel(0, "CHECKPOINT");;
		_currentColor = _targetColor;
		_currentColor.a = _ALPHA_VALUE;
		
		// Tweens are stopped first so a pending move cannot pull the checkpoint or a diamond away
		// after the reset positions are written.
		iTween.Stop(gameObject);
		// Move ourselves (the checkpoint) down
		var pos = transform.position;
        pos.y = _START_HEIGHT;
		transform.position = pos;
		
		// Re-color all our diamonds
		foreach (tk2dSprite diamond in _diamonds) {
			iTween.Stop(diamond.gameObject);
			diamond.color = _currentColor;
		}
		
		// Reset all diamond positions
		_ResetDiamondPositions();
		
		if(_messagePanel != null) {
			Destroy(_messagePanel.gameObject);
			_messagePanel = null;
		}
		
		if(_sunRays != null) {
			Destroy(_sunRays);
		}
	}
	
	private void _HandleGameOver(BaseEvent evt) {
		_HandleResetGame(null);
	}
	
	private void _HandleReviveComplete(BaseEvent evt) {
		// Replays the checkpoint change with level messages suppressed and the colour from the
		// last background change; this also increments checkpointCount.
		_showLevelMessages = false;
		_targetColor = _lastTargetColor;
		_HandleCheckpointChanged(null);
		_showLevelMessages = true;
	}
	
	public void _HandleCheckpointChanged(BaseEvent evt) {
		// Ignored outside the INTRO and GAME states.
		if (Singleton<StateManager>.Instance.state == "INTRO" || Singleton<StateManager>.Instance.state == "GAME") {
			var pos = transform.position;
			pos.y = Singleton<VarManager>.Instance.GetVar<float>("CheckpointHeight");
			
            checkpointCount++;
            
			// Adjust ourselves (the checkpoint) to our correct position
			// Cancel current tweens
			iTween.Stop(gameObject); 
			// The checkpoint waits 1 s; the onstart callback _HandleMovementStart then puts it
			// _START_OFFSET_Y above the new height, and it moves to pos over 2 s.
			var moveCheckpointOptions = new Hashtable();
			moveCheckpointOptions.Add("time", 2);
			moveCheckpointOptions.Add("delay", 1);
			moveCheckpointOptions.Add("position", pos);
			moveCheckpointOptions.Add("ignoretimescale", false);
			moveCheckpointOptions.Add("onstart", "_HandleMovementStart");
			moveCheckpointOptions.Add("onstarttarget", gameObject);
			iTween.MoveTo(gameObject, moveCheckpointOptions);

			// Move each diamond seperately, with a delay depeding on their position, around the array of diamonds
			for (var i = 0; i < _diamonds.Count; i++) {
				var diamond = _diamonds[i] as tk2dSprite;
				// Delay grows with distance from the middle index Floor(19*0.5) = 9: index 9 moves
				// at once, indices 0 and 18 after 9*0.08 = 0.72 s, so the wave runs outward and
				// ends before the checkpoint's 1 s delay.
				var waveDelay = Mathf.Abs(i - Mathf.Floor(_diamondsAmount * 0.5f)) * _DIAMOND_MOVE_DELAY_INCREASE;
				var diamondPosition = diamond.transform.position;
				// A zero-time move jumps each diamond 50 units left; _HandleMovementStart lays the
				// row out again.
				diamondPosition.x += -50;
				var moveDiamondOptions = new Hashtable();
				moveDiamondOptions.Add("time", 0);
				moveDiamondOptions.Add("delay", waveDelay);
				moveDiamondOptions.Add("position", diamondPosition);
				moveDiamondOptions.Add("ignoretimescale", false);
				iTween.MoveTo(diamond.gameObject, moveDiamondOptions);
			}
			
			// Unity's overloaded null check also treats a destroyed panel as null, so a new
			// message can appear after the previous one finished.
			if(_messagePanel == null) {
				_ShowLevelMessage();
			}
			
			// Rays appear at a checkpoint change while TowerLevel equals 3; if rays already exist,
			// the change fades them out and drops the reference instead.
			if(_sunRays == null) {
				if(Singleton<VarManager>.Instance.GetVar<int>("TowerLevel") == _TOWER_LEVEL_WITH_SUNRAYS) {
					_ShowSunRays();
				}
			} else {
				_sunRays.GetComponent<SunRays>().FadeOut();
				_sunRays = null;
			}
		}
	}

	private void _HandleMovementStart() {
		// move checkpoint offscreen to top
		Vector3 pos = transform.position;
		pos.y = Singleton<VarManager>.Instance.GetVar<float>("CheckpointHeight") + _START_OFFSET_Y;
		transform.position = pos;
		_ResetDiamondPositions();
		
		// update color to current
		_currentColor = _targetColor;
		_currentColor.a = _ALPHA_VALUE;
		
		foreach (tk2dSprite diamond in _diamonds) {
			diamond.color = _currentColor;
		}
	}

	protected void _UpdateColor() {
		Color color = Color.Lerp(ColorUtil.fromHex(0x9AF6FAu), _currentColor, _lightningTweenValue );
		
		foreach (tk2dSprite diamond in _diamonds) {
			diamond.color = color;
		}
	}
	
	private void _HandleBackgroundColorChange(BaseEvent evt) {
		// evt.data must hold a boxed int layer index, otherwise the unboxing cast throws.
		var layer = (int)evt.data;
		
		_targetColor = Singleton<ColorManager>.Instance.GetColorForLevel( layer, "CHECKPOINT");
		_lastTargetColor = _targetColor;
	}
	
	private void _ShowLevelMessage() {
		var level = Singleton<VarManager>.Instance.GetVar<int>("TowerLevel");

		// Show only at valid level and not on load
		if(_showLevelMessages && level > 0) {
			var gameWorld = GameObject.Find("GameWorld");
			var messageGameObject = Singleton<ResourceManager>.Instance.InstantiateByName("CHECKPOINT_MESSAGE_PANEL", gameWorld.transform.position, gameWorld);
		
			var messageVerticalPosition = (Singleton<VarManager>.Instance.GetVar<float>("CameraHeight") + _START_OFFSET_Y);
			messageGameObject.transform.localPosition = new Vector3(-1, messageVerticalPosition, 8);
			
			string tmp1 = Singleton<LanguageManager>.Instance.GetById("TOWER_LEVEL");
			// Levels up to 10 use a localized number word, e.g. level 3 looks up "_NUMBER3" and
			// shows it upper-cased with "!"; level 12 shows "12!".
			string tmp2 = level <= 10 ? Singleton<LanguageManager>.Instance.GetById("_NUMBER" + level).ToUpper() + "!" : level + "!";
			_messagePanel = messageGameObject.GetComponent<DriftingMessagePanel>();
			_messagePanel.SetMessages(tmp1, tmp2);
			// Move-in completion calls _HandleLevelMessageMoveInCompleted on this object, which
			// continues the chain.
			_messagePanel.StartMoveIn(gameObject, "_HandleLevelMessageMoveInCompleted", 0f);
		}
	}
	
	private void _ShowSunRays() {
		if(!Singleton<VarManager>.Instance.GetVar<bool>("HIGH_QUALITY")) {
			return;
		}

		var level = Singleton<VarManager>.Instance.GetVar<int>("TowerLevel");
		
		// Show only at valid level and not on load
		if(level > 0) {
		
			if(_sunRays != null) {
				Destroy(_sunRays);
			}

			var gameWorld = GameObject.Find("GameWorld");
			_sunRays = Singleton<ResourceManager>.Instance.InstantiateByName("SUN_RAYS", gameWorld.transform.position, gameWorld);
			_sunRays.SetActive(true);
			_sunRays.transform.localPosition = new Vector3(0, 2, 19);
			
			int l = Singleton<VarManager>.Instance.GetVar<int>("TowerLevel");
			
			if(Singleton<ColorManager>.Instance.HasColorForLevel(l, "SUNRAYS")) {
				
				Color c   =  Singleton<ColorManager>.Instance.GetColorForLevel(l, "SUNRAYS");
				// The rays get a transparent copy and the opaque level colour, then fade in; a
				// level without a SUNRAYS colour keeps the rays uncoloured and not faded in.
				Color cle = new Color(c.r, c.g, c.b, 0f);
				
				_sunRays.GetComponent<SunRays>().SetColors(cle, c);
				_sunRays.GetComponent<SunRays>().FadeIn();
			}
			
		}
		
	}
	
	private void _HandleLevelMessageMoveInCompleted() {

		if(_messagePanel != null) {
            _messagePanel.drifting = true;
            // Starts the move-out with _MESSAGE_DRIFT_TIME while the coin generator found among
            // the panel's children starts counting.
            _messagePanel.StartMoveOut(gameObject, "_HandleLevelMessageMoveOutCompleted", _MESSAGE_DRIFT_TIME);

            var generator = _messagePanel.gameObject.GetComponentInChildren<CheckpointCoinGenerator>();
            generator.StartMoveIn();
		}
	}
	
	private void _HandleLevelMessageMoveOutCompleted() {
		if(_messagePanel != null) {
			Destroy(_messagePanel.gameObject);
		}
		
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.TOWER_LEVEL_UP_COMPLETED, null));
	}
	
	private void _HandleDarkClouds(BaseEvent evt) {
		// Flash sequence: value 1, a 0.15 s tween to 0 (lightning colour), then after 0.5 s a 0.5
		// s tween back to 1.
		_HandleLightningUpdate(1);
		
		var optionsIn = new Hashtable();
		optionsIn.Add("time", 0.15f);
		optionsIn.Add("from", 1);
		optionsIn.Add("to", 0);
		optionsIn.Add("ignoretimescale", false);
		optionsIn.Add("easetype", "linear");
		optionsIn.Add("onupdate", "_HandleLightningUpdate");
		optionsIn.Add("onupdatetarget", gameObject);
		optionsIn.Add("oncomplete", "_HandleLightningInComplete");
		optionsIn.Add("oncompletetarget", gameObject);
		iTween.ValueTo(gameObject, optionsIn);	
	}
	
	private void _HandleLightningInComplete() {
		var optionsOut = new Hashtable();
		optionsOut.Add("time", 0.5f);
		optionsOut.Add("delay", 0.5f);
		optionsOut.Add("from", 0);
		optionsOut.Add("to", 1);
		optionsOut.Add("ignoretimescale", false);
		optionsOut.Add("easetype", "linear");
		optionsOut.Add("onupdate", "_HandleLightningUpdate");
		optionsOut.Add("onupdatetarget", gameObject);
		iTween.ValueTo(gameObject, optionsOut);
	}
	
	private void _HandleLightningUpdate(float val) {
		// Goes through the property so each tween step repaints the diamonds.
		lightningTweenValue = val;
	}
}
