using UnityEngine;

/// <summary>
/// Holds the inspector settings and the fixed gameplay tuning values. It persists across scenes.
/// </summary>
public class SettingsManager: Singleton<SettingsManager> {
  //INSPECTOR
  public bool debug;
  public int longBrickNr;
  public RigidbodyInterpolation brickInterpolation;
  public CollisionDetectionMode brickCollisionDetectionMode;
  public float floatingCastleSpeed;
  public string iTunesAppID = "YOUR_ITUNES_APP_ID";
  public bool useSocialFeatures = true;
  public bool useLeaderboard = true;
  public bool useAchievements = true;
  public bool useIAP = true;


  //DEBUG SWITCHES
  public bool debugSkipMissions {get{return debug && true;}}
  public bool debugHighEnemyFreq {get{return false;}}
  public bool debugDisableTutorials {get{return false;}}
  public bool debugHighPowerupFreq {get{return false;}}
  public bool debugNotGenuine {get{return debug && true;}}
  public bool debugFullUnlock {get{return false;}}


  /// <summary>
  /// Genuine-check cache: -1 means not checked yet, 1 means genuine and 0 means not genuine.
  /// </summary>
  int _isGenuine = -1;

  void Start() {
    // Kept alive across scene loads so its settings stay reachable.
    DontDestroyOnLoad(transform.gameObject);

    // In debug mode, logs which debug switches are active.
    if (debug) {
      string debugStr = "----------------------\n  DEBUG MODE ENABLED  \n";
      if (debugSkipMissions) {
        debugStr += "- Missions Skippable\n";
      }
      if (debugHighEnemyFreq) {
        debugStr += "- High Enemy Frequency\n";
      }
      if (debugDisableTutorials) {
        debugStr += "- Tutorials Disabled\n";
      }
      if (debugHighPowerupFreq) {
        debugStr += "- High Powerup Frequency\n";
      }
      if (debugNotGenuine) {
        debugStr += "- Not Genuine\n";
      }
      if (debugFullUnlock) {
        debugStr += "- Full Unlock\n";
      }
      debugStr += "----------------------";

      Debug.LogWarning(debugStr);
    }
  }

  //RETURN the build is genuine
  public bool isGenuine{
    get{
      // Evaluated once and cached for later reads.
      if (_isGenuine == -1) {
        if (Application.genuineCheckAvailable) {
          _isGenuine = Application.genuine ? 1 : 0;
          Debug.Log("Genuine check is available! :)\nGenuine result: "+_isGenuine);
          // The debug override applies only on platforms where the check is available.
          if (debugNotGenuine) {
            _isGenuine = 0;
          }
        } else {
          // Platforms without a genuine check are treated as genuine.
          Debug.Log("Genuine check is not available! :(\nDefaulting to true");
          _isGenuine = 1;
        }
      }
      return _isGenuine == 1;
    }
  }

  //GET screen width
  public int screenWidth {
    // Clamped so the width is never negative.
    get{ return Mathf.Max(0, Screen.width); }
  }

  //GET screen height
  public int screenHeight {
    get{ return Mathf.Max(0, Screen.height); }
  }

  //NOT SETTINGS BELOW

  //GET the final world level
  public int finalWorldLevel = 2;

  //GET speed of checkpoint movement
  public float checkpointSpeedPerSecond = 20f;

  //GET amount of health to add
  public int additionalHealthAmount = 1;
  
  //GET starting health
  public int startHealth = 3;
  
  //GET starting mana
  public int startMana = 3;
  
  //GET amount to increase max mana by per level
  public int manaIncreasePerLevel = 1;
  
  //GET the initial brick drop speed
  public float startBrickDropSpeed = 1.5f;

  //GET the meters per second that the main brick drops with the player holding down
  public float brickDropSpeedDragDown = 16f;

  //GET how much to increase the drop speed by
  public float increaseDropSpeedAmount = 0.5f;
  
  //GET the max of the increased drop speed
  public float increasedDropSpeedMax = 15f;
  
  //GET the maximum meters per second of the heaviest enemy
  public float enemyDropSpeedMax = 40f;

  //GET wind force
  public float windForce = 1.5f;
  
  //GET brick scale
  public float brickScale = 1f;
  
  //GET brick collider size
  public float colliderSize = 0.875f;

  //GET the weight of the dropping brick
  public float currentBrickMass = 2f;
  
  //GET the allowed amount of overlap between current brick and tower brick when nudging
  public float nudgeOverlap = 0.275f;
  
  //GET the initial brick mass
  public float brickMass = 2;
  
  //GET brick drag
  public float brickDrag = 0.01f;
  
  // Small amount of drag to reduce spinning
  public float brickAngularDrag = 0.05f;
  
  //GET brick gravity factor
  public float gravity = -18f;
  
  //GET iteration count for physics calc
  public int solverIterationCount = 5;
  
  //GET friction
  public float dynamicFriction = 0.35f;
  
  //GET static friction
  public float staticFriction = 0.05f;
  
  //GET bounciness
  public float bounciness = 0.4f;
  
  //GET brick move amount
  public float brickMoveStep = 0.5f;
  
  //GET delay before brick movement starts repeating
  public float brickMoveInitialDelay = 0.15f;
  
  //GET delay between repeated brick moves
  public float brickMoveRepeatDelay = 0.06f;
  
  //GET maximum brick position
  public int maxBrickPosition = 8;
  
  //GET offset from distance moved to spawn brick
  public int brickSpawnOffset = 16;
  
  //GET offset from bricks to camera
  public int cameraTopOffset = 3;
  
  //GET the camera zoom factor when in the baskgound
  public float cameraBaskZoomFactor = 0.7f;
  
  //GET the minimum height before the player loses
  public int minTowerHeight = 9;

  //GET the amount of coins awarded for each brick
  public int coinsPerBrick = 5;
  
  //GET the amount of coin objects per golden brick hit
  public int coinObjectsPerGoldenBrick = 3;
  
  //GET the amount of coin objects per emerald brick hit
  public int coinObjectsPerEmeraldBrick = 5;
  
  //GET the amount of coin objects per saphire brick hit
  public int coinObjectsPerSaphireBrick = 7;
  
  //GET the amount of coin objects per ruby brick hit
  public int coinObjectsPerRubyBrick = 10;
  
  //GET the max multiplier possible for golden bricks
  public int maxGoldenBrickMultiplier = 8;
  
  //LEADERBOARD
  public string leaderboardHeightId = "HighestTower";
  public string worldHeightLeaderboardBaseId = "_TOWER_HEIGHT";
  public bool showFriendScores = true;
  public int heightToScoreFactor = 10;

  //Assists for tutorials
  public int nrOfTutorialsNeededToAccessMarket = 3;

  //Stuff for social share on game over
  public string hashTag = "#99bricks";
}
