/*
 * Holds mission keys, one per mission kind, grouped by goal: checkpoints, height, brick counts,
 * golden bricks, birds and coins. Each value equals its constant name, and variants such as
 * NO_DROP or NO_ROTATE add a condition as an ending to the base key.
 */
using UnityEngine;

public class MissionLanguageName
{

    //Reaching checkpoint.
    public const string REACH_CHECKPOINT = "REACH_CHECKPOINT";
    public const string REACH_CHECKPOINT_NO_DROP = "REACH_CHECKPOINT_NO_DROP";

    //Reaching height.
    public const string REACH_HEIGHT_NO_DROP = "REACH_HEIGHT_NO_DROP";
    public const string REACH_HEIGHT = "REACH_HEIGHT";
    public const string REACH_HEIGHT_NO_ROTATE = "REACH_HEIGHT_NO_ROTATE";
    public const string REACH_HEIGHT_NO_MAGIC = "REACH_HEIGHT_NO_MAGIC";

    //Build with amount of bricks.
    public const string BUILD_DISTANCE_TOTAL = "BUILD_DISTANCE_TOTAL";
    public const string BUILD_TOWER_WITH_BRICKS = "BUILD_TOWER_WITH_BRICKS";
    public const string BUILD_TOWER_WITH_BRICK_BEFORE_CHECKPOINT = "BUILD_TOWER_WITH_BRICK_BEFORE_CHECKPOINT";

    //Golden
    public const string BUILD_TOWER_WITH_GOLDEN_BRICKS = "BUILD_TOWER_WITH_GOLDEN_BRICKS";

    //Birds
    public const string SURVIVE_ENEMIES = "SURVIVE_ENEMIES";

    //Coins
    public const string EARN_COINS_TOTAL = "EARN_COINS_TOTAL";
    public const string EARN_COINS_IN_GAME = "EARN_COINS_IN_GAME";


    /// <summary>
    /// Sits outside the commented groups; the digit 1 is part of the key text, not a parameter.
    /// </summary>
    public const string USE_MINI_BASES_IN_1_GAME = "USE_MINI_BASES_IN_1_GAME";
}
