/*
 * Floats the character beside the top of the tower, crossing to the side away from the falling
 * brick, or to the right while enemies or an intro tutorial are active, and rising with the tower
 * height. Horizontal and vertical moves run independently, each eased over a fixed duration from
 * its own start time, start value and target; when both finish, a sine wobble plays around
 * _idlingBasePosition. Each Update chooses targets, advances the moves, advances the wobble,
 * stores the base position, then adds a height dip and the wobble before writing the transform. In
 * the BASK state it flies to a fixed viewport point and shrinks with the camera zoom; state-change
 * and reset events reposition it and show or hide it.
 */
using UnityEngine;

public class FloatingCharacterPositioner : MonoBehaviour {
  /// <summary>
  /// Height above the tower's "Height" variable at which the character floats.
  /// </summary>
  private const float _OFFSET_FROM_TOWER_TOP = 4f;
  /// <summary>
  /// Resting x on either side; horizontal targets are always plus or minus this value outside BASK.
  /// </summary>
  private const float _HORIZONTAL_OFFSET_FROM_CENTER = 5.9f;
  /// <summary>
  /// The brick must pass this x on the character's side before the character crosses over.
  /// </summary>
  private const float _CURRENT_BRICK_TOGGLE_X = 2f;

  private const float _IDLE_OFFSET_FACTOR_X = 0.25f;
  private const float _IDLE_OFFSET_FACTOR_Y = 0.5f;

  private const float _HORIZONTAL_MOVEMENT_DURATION = 1.2f;
  private const float _VERTICAL_MOVEMENT_DURATION = 1.5f;
  /// <summary>
  /// Largest downward dip, applied at x = 0 and fading to nothing at the resting sides.
  /// </summary>
  private const float _HORIZONTAL_MOVEMENT_ARC_HEIGHT = 1.8f;

  /// <summary>
  /// Viewport coordinates in the 0 to 1 range used as the BASK destination.
  /// </summary>
  private const float _BASK_STATE_X_POS = 0.88f;
  private const float _BASK_STATE_Y_POS = 0.65f;

  public BrickManager brickManager;
  public ParticleSystem cloudParticleEmitter;

  private bool _idling;
  private bool _movingVertically;
  private bool _movingHorizontally;

  private Vector3 _idlingBasePosition;
  private Vector3 _idlingOffset;

  private float _horizontalMovementStartX;
  private float _verticalMovementStartY;
  private float _horizontalMovementTargetX;
  private float _verticalMovementTargetY;

  private float _idlingTimePassed;

  private float _verticalMovementStartTime;
  private float _horizontalMovementStartTime;

  private Vector3 _originalScale;

  private ZoomCamera _zoomCamera;

  /// <summary>
  /// Children whose tk2dSprite is mirrored together by _flipCharacterHorizontally.
  /// </summary>
  private string[] _spriteAnimatorNames = { "Hat", "Mask", "Outfit", "Staff", "Swoosh" };

  private bool _flipped;

  public bool flipped { get { return _flipped; } }
  
  private enum Direction {
    LEFT,
    RIGHT,
    UP,
    DOWN
  }

  private void Start() {
    _idlingTimePassed = 0;
    _idlingOffset = new Vector3();
    _enableIdling(transform.position);

    _movingVertically = false;
    _movingHorizontally = false;
    _horizontalMovementStartX = transform.position.x;
    _verticalMovementStartY = transform.position.y;
    _horizontalMovementTargetX = transform.position.x;
    _verticalMovementTargetY = transform.position.y;

    _originalScale = transform.localScale;

    _zoomCamera = Camera.main.GetComponent<ZoomCamera>();

    Singleton<EventManager>.Instance.AddEventListener(StateEvent.CHANGE, _HandleStateChange);
    Singleton<EventManager>.Instance.AddEventListener(GameEvent.RESET_GAME, _HandleResetGame);

    // Hide it until the game starts
    if (Singleton<StateManager>.Instance.state != "INTRO"
        && Singleton<StateManager>.Instance.state != "GAME") {
      // Hidden outside INTRO and GAME; the INTRO state handler shows it again.
      gameObject.SetActive(false);
    }

    // Starts flipped, matching the right-hand start position set by _PositionAtStart.
    _flipCharacterHorizontally(true);
  }

  private void OnDestroy() {
    if (Singleton<EventManager>.exists) {
      Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE, _HandleStateChange);
      Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.RESET_GAME, _HandleResetGame);
    }
  }

  private void Update() {
    // && binds tighter than ||, so this holds when enemies are active, or when the state is INTRO
    // with an active tutorial; the character then goes right if its target is on the left.
    if (Singleton<EnemyManager>.Instance.HasActiveEnemies()
        || Singleton<StateManager>.Instance.state == "INTRO"
        && Singleton<TutorialsManager>.Instance.hasActiveTutorial) {
      if (_horizontalMovementTargetX < 0) {
        _StartHorizontalMove(Direction.RIGHT);
      }
    } else if (brickManager.currentBrick) {
      if (_horizontalMovementTargetX < 0) {
        // With the target -5.9 and the brick at x = -3, the character moves right; the mirrored
        // check below moves it left, keeping it on the side away from the brick.
        if (brickManager.currentBrick.transform.position.x < -_CURRENT_BRICK_TOGGLE_X) {
          _StartHorizontalMove(Direction.RIGHT);
        }
      }
      
      if (_horizontalMovementTargetX > 0) {
        if (brickManager.currentBrick.transform.position.x > _CURRENT_BRICK_TOGGLE_X) {
          _StartHorizontalMove(Direction.LEFT);
        }
      }
    }

    if (Singleton<StateManager>.Instance.state != "BASK") {
      float newVerticalPosition = Singleton<VarManager>.Instance.GetVar<float>("Height") + _OFFSET_FROM_TOWER_TOP;
      // Rounding ignores small height changes: a target of 14.2 and a new height of 14.4 both
      // round to 14, while 15.6 rounds to 16 and restarts the climb from the current base y.
      if (Mathf.Round(_verticalMovementTargetY) != Mathf.Round(newVerticalPosition)) {
        _verticalMovementStartTime = Time.time;
        _verticalMovementStartY = _idlingBasePosition.y;
        _verticalMovementTargetY = newVerticalPosition;
        _movingVertically = true;
      }
    }
    
    // The base position holds the eased value written on the previous frame, so an axis that is
    // not moving keeps its place.
    Vector3 newPosition = _idlingBasePosition;

    if (_movingHorizontally) {
      _idling = false;
      newPosition = _moveHorizontally(newPosition);

      if (Time.time - _horizontalMovementStartTime > _HORIZONTAL_MOVEMENT_DURATION) {
        // Ending on the positive-x side sets the flip, ending on the negative side clears it.
        _flipCharacterHorizontally(newPosition.x > 0);
        _stopCloudParticleEmission();
        _movingHorizontally = false;
        // Idling resumes only after both moves have finished, anchored at the final position.
        if (!_movingVertically) {
          _enableIdling(newPosition);
        }
      }
    }

    if (_movingVertically) {
      _idling = false;
      newPosition = _moveVertically(newPosition);

      if (Time.time - _verticalMovementStartTime > _VERTICAL_MOVEMENT_DURATION) {
        _movingVertically = false;
        if (!_movingHorizontally) {
          _enableIdling(newPosition);
        }
      }
    }

    if (_idling) {
      // X swings at half the frequency of y, tracing a figure-eight of 0.25 by 0.5 units; the
      // offset freezes, not resets, while moving.
      _idlingTimePassed += Time.deltaTime;
      _idlingOffset.x = Mathf.Sin(_idlingTimePassed * 1.0f) * _IDLE_OFFSET_FACTOR_X;
      _idlingOffset.y = Mathf.Sin(_idlingTimePassed * 2.0f) * _IDLE_OFFSET_FACTOR_Y;
    }

    // Stored before the dip and wobble are added, so neither accumulates from frame to frame.
    _idlingBasePosition = newPosition;

    if (Singleton<StateManager>.Instance.state != "BASK") {
      // Add a parabolic curve to the height of the floater
      // The height is low when the horizontal offset is low, 
      // and reaches maximum height when at the horizontal extremes
      // of the being
      newPosition.y -= (1 - Mathf.Pow(Mathf.Abs(newPosition.x) / _HORIZONTAL_OFFSET_FROM_CENTER, 2)) * _HORIZONTAL_MOVEMENT_ARC_HEIGHT;
    }

    newPosition += _idlingOffset;

    transform.position = newPosition;
    
    Vector3 r = _originalScale;
    if (Singleton<StateManager>.Instance.state == "BASK") {
      float zoomFactor = _zoomCamera.zoomFactor;
      // A zoom factor of 2 halves the x and y scale; z scale is fixed at 1.
      r = new Vector3(_originalScale.x / zoomFactor, _originalScale.y / zoomFactor, 1.0f);

      Vector3 viewportPosition = new Vector3(_BASK_STATE_X_POS, _BASK_STATE_Y_POS, 0);
      Vector3 p = _zoomCamera.camera.ViewportToWorldPoint(viewportPosition);
      
      // The viewport point is converted again each frame, so a move still in progress follows any
      // camera change.
      if (_movingHorizontally) {
        _horizontalMovementTargetX = p.x;
      }
      if (_movingVertically) {
        _verticalMovementTargetY = p.y;
      }
    }
    transform.localScale = r;
  }

  private void _StartHorizontalMove(Direction direction) {
    _horizontalMovementStartTime = Time.time;
    _horizontalMovementStartX = _idlingBasePosition.x;
    // Also records the start x as the current base, so a move reversed midway eases from where the
    // character is.
    _horizontalMovementTargetX = ((direction == Direction.LEFT) ? -1 : 1) * _HORIZONTAL_OFFSET_FROM_CENTER;
    _flipCharacterHorizontally(direction == Direction.LEFT);
    _startCloudParticleEmission();
    _movingHorizontally = true;
    _idling = false;
  }

  private void _enableIdling(Vector3 idlingBasePosition) {
    _idlingBasePosition = idlingBasePosition;
    _idling = true;
  }

  private Vector3 _moveHorizontally(Vector3 newPosition) {
    newPosition.x = _easeInOutQuad(Time.time - _horizontalMovementStartTime, _HORIZONTAL_MOVEMENT_DURATION,
                                   _horizontalMovementStartX, _horizontalMovementTargetX - _horizontalMovementStartX);
    return newPosition;
  }

  private Vector3 _moveVertically(Vector3 newPosition) {
    newPosition.y = _easeInOutQuad(Time.time - _verticalMovementStartTime, _VERTICAL_MOVEMENT_DURATION,
                                    _verticalMovementStartY, _verticalMovementTargetY - _verticalMovementStartY);
    return newPosition;
  }

  private void _flipCharacterHorizontally(bool horizontallyFlipped) {
    _flipped = horizontallyFlipped;
    foreach (string name in _spriteAnimatorNames) {
      tk2dSprite sprite = ZentaVel.FindInChildrenByName<tk2dSprite>(gameObject, name);
      sprite.FlipX = horizontallyFlipped;
    }
  }

  private void _HandleStateChange(BaseEvent evt) {
    string newState = (evt as StateEvent).stateName;
    if (newState == "INTRO") {
      _PositionAtStart();
      gameObject.SetActive(true);
      // The effect spawns at the start position just set by _PositionAtStart.
      Singleton<ResourceManager>.Instance.InstantiateByName("POOF", gameObject.transform.position, null);
      // Invoke calls DoWave by name one second later.
      Invoke("DoWave", 1f);
    }
    if (newState == "BASK") {
      _HandleBaskState();
    }
  }

  void DoWave() {
    CharacterAnimator animator = GetComponent<CharacterAnimator>();
    if (animator != null) {
      animator.Wave();
    }
  }

  private void _HandleBaskState() {
    Vector3 viewportPosition = new Vector3(_BASK_STATE_X_POS, _BASK_STATE_Y_POS, 0);
    var worldPosition = _zoomCamera.camera.ViewportToWorldPoint(viewportPosition);

    // Both axes restart now from the current base position toward the viewport point, using the
    // normal durations.
    _horizontalMovementTargetX = worldPosition.x;
    _horizontalMovementStartTime = Time.time;
    _horizontalMovementStartX = _idlingBasePosition.x;
    _verticalMovementTargetY = worldPosition.y;
    _verticalMovementStartTime = Time.time;
    _verticalMovementStartY = _idlingBasePosition.y;
    _startCloudParticleEmission();
    _movingHorizontally = true;
    _movingVertically = true;
    _idling = false;
  }

  private void _HandleResetGame(BaseEvent evt) {
    _PositionAtStart();
    gameObject.SetActive(false);
  }

  private void _PositionAtStart() {
    // Copied from the base position so z is kept; only x and y are reset.
    Vector3 startPosition = _idlingBasePosition;
    startPosition.x = _HORIZONTAL_OFFSET_FROM_CENTER;
    startPosition.y = Singleton<VarManager>.Instance.GetVar<float>("Height") + _OFFSET_FROM_TOWER_TOP;

    _movingHorizontally = false;
    _movingVertically = false;
    _flipCharacterHorizontally(true);

    _idlingTimePassed = 0;
    _idlingOffset = new Vector3();
    _enableIdling(startPosition);

    transform.position = startPosition;
    _horizontalMovementStartX = startPosition.x;
    _verticalMovementStartY = startPosition.y;
    _horizontalMovementTargetX = startPosition.x;
    _verticalMovementTargetY = startPosition.y;
    _idlingBasePosition = startPosition;
    
    _stopCloudParticleEmission();

    transform.localScale = _originalScale;
  }

  private void _startCloudParticleEmission() {
  }

  private void _stopCloudParticleEmission() {
  }

  /// <summary>
  /// Quadratic ease over duration: accelerating for the first half, decelerating for the second.
  /// For duration 1.2, start 5.9 and change -11.8, time 0.3 gives 4.425 and time 0.6 gives 0.
  /// </summary>
  private float _easeInOutQuad(float timePassed, float duration, float startValue, float changeInValue) {
    timePassed /= duration / 2;
    if (timePassed < 1) {
      return changeInValue / 2 * timePassed * timePassed + startValue;
    }
    timePassed--;
    return -changeInValue / 2 * (timePassed * (timePassed - 2) - 1) + startValue;
  }
}
