/*
 * Holds string keys for game resources, grouped by kind, from particles and message panels to
 * tutorial, beanstalk, ruin and rainbow pieces. Every value equals its constant name, which keeps
 * a key easy to find from its text. The three entries that start with an underscore are endings
 * rather than full keys, and SHOP_SPACER closes the list in its own shop group.
 */
using UnityEngine;

public class ResourceName {

    //Resource names.
    public const string POOF = "POOF";
    public const string STAR = "STAR";

    public const string STAR_POOF = "STAR_POOF";
    public const string STAR_PARTICLE = "STAR_PARTICLE";
    public const string STAR_PARTICLE_DIPLOMA = "STAR_PARTICLE_DIPLOMA";

    public const string MISSION_COMPLETED = "MISSION_COMPLETED";
    public const string DANGER_LABEL = "DANGER_LABEL";
    public const string FRIEND_SCORE_MARKER = "FRIEND_SCORE_MARKER";

    public const string BREEZE = "BREEZE";
    public const string BIRD_HIT_PARTICLE = "BIRD_HIT_PARTICLE";
    public const string BIRD_TAP_PARTICLE = "BIRD_TAP_PARTICLE";

    public const string UNDO_PARTICLE = "UNDO_PARTICLE";

    public const string FLOATING_POWER_UP = "FLOATING_POWER_UP";
    public const string POWERUP_TRAIL_PARTICLE = "POWERUP_TRAIL_PARTICLE";

    public const string MINI_BASE = "MINI_BASE";
    public const string MINI_BASE_PLANT = "MINI_BASE_PLANT";

    public const string LIGHTNING = "LIGHTNING";

    public const string BASK_MESSAGE = "BASK_MESSAGE";
    public const string COIN = "COIN";

    public const string SUN_RAYS = "SUN_RAYS";
    public const string SUN_RAY = "SUN_RAY";

    public const string LIFE_LOST_CROSS = "LIFE_LOST_CROSS";

    public const string CHECKPOINT_DIAMOND = "CHECKPOINT_DIAMOND";

    public const string CAST_BLAST_EFFECT = "CAST_BLAST_EFFECT";
    public const string CAST_BLAST = "CAST_BLAST";
    public const string CAMERA_FLASH = "CAMERA_FLASH";

    public const string MANA_FILL = "MANA_FILL";

    public const string FIREWORKS = "FIREWORKS";
    public const string BIRD = "BIRD";

    public const string POPUP_BACKGROUND_CLOUDS = "POPUP_BACKGROUND_CLOUDS";
    /// <summary>
    /// A lower quality twin of the clouds key above; the two differ only by the _LOW_QUALITY
    /// ending.
    /// </summary>
    public const string POPUP_BACKGROUND_CLOUDS_LOW_QUALITY = "POPUP_BACKGROUND_CLOUDS_LOW_QUALITY";

    /// <summary>
    /// Four numbered variants of one poof; the numbers 1 to 4 are part of the key, so a fifth
    /// variant needs its own constant here.
    /// </summary>
    public const string BRICK_PLACED_POOF_1 = "BRICK_PLACED_POOF_1";
    public const string BRICK_PLACED_POOF_2 = "BRICK_PLACED_POOF_2";
    public const string BRICK_PLACED_POOF_3 = "BRICK_PLACED_POOF_3";
    public const string BRICK_PLACED_POOF_4 = "BRICK_PLACED_POOF_4";

    public const string TUTORIAL_WIZARD = "TUTORIAL_WIZARD";
    public const string TUTORIAL_DOTTED_LINE = "TUTORIAL_DOTTED_LINE";

    public const string BEANSTALK_PART_VERTICAL = "BEANSTALK_PART_VERTICAL";
    public const string BEANSTALK_PART_HORIZONTAL = "BEANSTALK_PART_HORIZONTAL";
    public const string BEANSTALK_PART_CORNER_IN = "BEANSTALK_PART_CORNER_IN";
    public const string BEANSTALK_PART_CORNER_OUT = "BEANSTALK_PART_CORNER_OUT";

    public const string DIPLOMA_BACKGROUND = "DIPLOMA_BACKGROUND";

    public const string START_MESSAGE_PANEL = "START_MESSAGE_PANEL";
    public const string DRIFTING_MESSAGE_PANEL = "DRIFTING_MESSAGE_PANEL";
    public const string CHECKPOINT_MESSAGE_PANEL = "CHECKPOINT_MESSAGE_PANEL";
    public const string TEXT_BUBBLE_ENEMY = "TEXT_BUBBLE_ENEMY";

    public const string RUIN_PART = "RUIN_PART";
    public const string RAINBOW_PART = "RAINBOW_PART";

    //Ending resource names
    public const string _ANIMATION = "_ANIMATION";
    public const string _ICON = "_ICON";
    public const string _IN_GAME = "_IN_GAME";

    //Shop
    public const string SHOP_SPACER = "SHOP_SPACER";
}
