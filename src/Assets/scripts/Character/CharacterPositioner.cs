/*
 * Keeps the character standing on the highest usable platform near the top of the brick tower.
 * Each frame Update re-runs the stored position through the same filter chain used for searching,
 * and when it fails or nothing is stored, findNewPosition casts downward rays across the visible
 * width, filters the candidates and places the character on the one with the greatest platform
 * height. A brick-spawned event forces the same search at once. When no candidate survives, the
 * character is put at a fixed spot above the tower and the stored position is cleared, so the next
 * frame searches again.
 */
using UnityEngine;
using System.Collections;

public class CharacterPositioner : MonoBehaviour {
  private Camera _camera;
  private float _characterZ;
  private CharacterPosition _currentPosition;
  /// <summary>
  /// Horizontal step between scan rays in world units; with a half-width of 10 the scan runs from
  /// -10 to 9.5 and casts 40 rays.
  /// </summary>
  private float _SCAN_DENSITY = 0.5f;
  /// <summary>
  /// Added to tower height plus the spawn offset to set the ray start height, so rays begin 3 units
  /// below the brick spawn line.
  /// </summary>
  private float _SCAN_OFFSET_Y = -3f;
  /// <summary>
  /// Length of the upward ray in filterPositionsBySpaceAbovePlatform; any collider within this
  /// distance above a candidate rejects it.
  /// </summary>
  private float _REQUIRED_SPACE_ABOVE_PLATFORM = 4.0f;
  /// <summary>
  /// Degrees of tilt away from the nearest multiple of 90, so a brick lying on its side also counts
  /// as level.
  /// </summary>
  private float _MAX_OBJECT_ROTATION = 15.0f;
  private float _MAX_VELOCITY = 0.6f;
  private float _MAX_ANGULAR_VELOCITY = 0.2f;

  private void Start() {
    // Found by object name; findPositionsAtTop needs its orthographicSize to size the scan.
    _camera = GameObject.Find("Main Camera").GetComponent<Camera>();
    // The starting Z is kept for the fallback position in findNewPosition.
    _characterZ = transform.position.z;
    Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
  }

  private void OnDestroy() {
    if (Singleton<EventManager>.exists) {
      Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_SPAWNED, _HandleBrickSpawned);
    }
  }

  private void Update() {
    if (_currentPosition != null) {
      // The current spot is wrapped in a one-element list so it is judged by exactly the same
      // filters as new candidates; an empty result means it is now covered or tilted.
      ArrayList searchResult = new ArrayList();
      searchResult.Add(_currentPosition);
      searchResult = filterPositions(searchResult);
      bool platformIsStillValid = searchResult.Count > 0;
      if (!platformIsStillValid) {
        findNewPosition();
      }
    } else {
      findNewPosition();
    }
  }

  private void findNewPosition() {
    ArrayList positions = findPositionsAtTop();
    positions = filterPositions(positions);
    
    CharacterPosition highestPlatformPosition = null;
    foreach (CharacterPosition position in positions) {
      // Strictly-greater comparison, so on equal heights the earlier, more leftward candidate
      // wins.
      if (highestPlatformPosition == null ||
          highestPlatformPosition.getPlatformHeight() < position.getPlatformHeight()) {
        highestPlatformPosition = position;
      }
    }

    if (highestPlatformPosition != null) {
      highestPlatformPosition.placeCharacterOnPlatform(gameObject);
      _currentPosition = highestPlatformPosition;
    } else {
      // Fallback spot: x 6, y tower height plus 3 (y starts at 0, so += acts as assignment),
      // original Z, standing upright.
      Vector3 startingPosition = new Vector3();
      startingPosition.x = 6.0f;
      startingPosition.y += Singleton<VarManager>.Instance.GetVar<float>("Height") + 3.0f;
      startingPosition.z = _characterZ;
      gameObject.transform.position = startingPosition;
      gameObject.transform.up = Vector3.up;
      // Cleared so Update calls findNewPosition again next frame.
      _currentPosition = null;
    }
  }

  private ArrayList findPositionsAtTop() {
    ArrayList positions = new ArrayList();

    // Half the visible width: orthographicSize is half the view height, times the aspect ratio;
    // size 5 on a 1920x1080 screen gives about 8.89.
    float x = _camera.orthographicSize * ((float) Screen.width / Screen.height);
    float lowerX = -x;
    float y = Singleton<VarManager>.Instance.GetVar<float>("Height") + Singleton<SettingsManager>.Instance.brickSpawnOffset + _SCAN_OFFSET_Y;
    float z = transform.position.z;

    GameObject previousCollider = null;
    while (lowerX < x) {

      RaycastHit hit;
      if (Physics.Raycast(new Ray(new Vector3(lowerX, y, z), Vector3.down), out hit)) {
        // If there is a collision check if its a new collider
        bool newCollider = !previousCollider || previousCollider != hit.collider.gameObject;
        if (newCollider == true) {
          CharacterPosition position = new CharacterPosition();
          position.platform = hit.collider.gameObject;
          // The hit point is stored in the platform's local space so it moves with the platform;
          // the normal is kept as the world-space hit normal.
          position.localSurfacePosition = hit.transform.InverseTransformPoint(hit.point);
          position.localSurfaceNormal = hit.normal;
          positions.Add(position);

          previousCollider = hit.collider.gameObject;
        }
      }

      lowerX += _SCAN_DENSITY;
    }

    return positions;
  }

  private ArrayList filterPositions(ArrayList positions) {
    ArrayList result = positions;

    // Filters run in sequence, each returning a new list built from the previous result.
    result = filterPositionsByType(result);
    result = filterPositionsBySpaceAbovePlatform(result);
    result = filterPositionsByOrientation(result);

    return result;
  }

  private ArrayList filterPositionsByType(ArrayList positions) {
    ArrayList result = new ArrayList();

    foreach (CharacterPosition position in positions) {
      result.Add(position);
    }

    return result;
  }

  private ArrayList filterPositionsBySpaceAbovePlatform(ArrayList positions) {
    ArrayList result = new ArrayList();

    foreach (CharacterPosition position in positions) {
      RaycastHit hit;
      // Casts upward from the candidate's platform position; a hit within the required distance
      // means there is no room for the character.
      bool spaceIsFree = !Physics.Raycast(new Ray(position.getPlatformPosition(), Vector3.up), out hit, _REQUIRED_SPACE_ABOVE_PLATFORM);
      if (spaceIsFree) {
        result.Add(position);
      }
    }

    return result;
  }

  private ArrayList filterPositionsByOrientation(ArrayList positions) {
    ArrayList result = new ArrayList();

    foreach (CharacterPosition position in positions) {
      Quaternion currentRotation = position.platform.transform.rotation;
      float currentRotationZ = currentRotation.eulerAngles.z;
      // Example: z of 100 gives 10, min(10, 80) is 10 and passes; z of 50 gives min(50, 40) = 40
      // and is rejected.
      float modRotation = Mathf.Abs(currentRotationZ) % 90.0f;
      float rotationZ = Mathf.Min(modRotation, 90.0f - modRotation);
      if (rotationZ < _MAX_OBJECT_ROTATION) {
        result.Add(position);
      }
    }

    return result;
  }

  private ArrayList filterPositionsByVelocity(ArrayList positions) {
    ArrayList result = new ArrayList();

    foreach (CharacterPosition position in positions) {
      if (position.platform.name == "Cube") {
        Rigidbody rigidBody = position.platform.transform.parent.parent.GetComponent<Rigidbody>();
        if (rigidBody) {
          bool velocityIsSlowEnough = rigidBody.velocity.magnitude < _MAX_VELOCITY;
          if (velocityIsSlowEnough) {
            bool angularVelocityIsSlowEnough = rigidBody.angularVelocity.magnitude < _MAX_ANGULAR_VELOCITY;
            if (angularVelocityIsSlowEnough) {
              result.Add(position);
            }
          }
        }
      }
    }

    return result;
  }

  private void _HandleBrickSpawned(BaseEvent evt) {
    // A new brick can cover the current spot or offer a higher one, so the search runs immediately
    // instead of waiting for Update.
    findNewPosition();
  }
}
