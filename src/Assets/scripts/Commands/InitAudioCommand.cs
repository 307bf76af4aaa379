/*
 * Registers sound clips with the audio manager singleton, then binds game, power-up, enemy,
 * tutorial, shop and UI events to effect data in the audio effect manager singleton. Each clip is
 * registered under a string key with a resource path. The effect registrations refer back to clips
 * only through those keys. Execute runs as one straight sequence: all clip registrations, then
 * AudioManager.Init, then all effect registrations, then AudioEffectManager.Init. The only state
 * involved is the registries those two managers hold.
 */
using Assets.Scripts.Audio;
using Assets.Scripts.CastFX;
using Assets.Scripts.EnemyFX;
using Assets.Scripts.Events;
using PelraVel.Commands;
using PelraVel.Events;
using System.Collections.Generic;

/// <summary>
/// A command with no fields of its own, so each call to Execute repeats every registration below.
/// Whether a second run is harmless depends on how the managers treat keys and events they have
/// already seen.
/// </summary>
public class InitAudioCommand : AbstractCommand
{
    /// <summary>
    /// Takes no arguments and passes null for both base-class parameters, because Execute needs no
    /// input.
    /// </summary>
    public InitAudioCommand()
        : base(null, null)
    {
    }

    /// <summary>
    /// Works in two phases that must stay in this order. Clip keys are registered and AudioManager
    /// is initialised first, and only after that are effects bound to events. Every string key used
    /// in the second phase has to match a key from the first phase exactly, character for
    /// character. The compiler does not check these strings, so a misspelt key is not caught when
    /// the project builds.
    /// </summary>
    public override void Execute()
    {
        // The first argument is the lookup key and the second is a path with no file extension.
        // The two music keys are not used by any effect registration in this method.
        AudioManager.Instance.RegisterAudio(new AudioData("MUSIC_GAME", "Audio/Music/01_99Bricks_ingame"));
        AudioManager.Instance.RegisterAudio(new AudioData("MUSIC_MENU", "Audio/Music/02_99bricks_menu"));

        //Sound effects
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_BRICK_PLACED", "Audio/SFX/007_Brick_land"));
        // The heavy landing clip is used twice more by effects, on STOP_HEAD_START and
        // LEVEL_SEAL_SHOWN. Its path is also reused under the SFX_FIREWORKS key.
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_BRICK_PLACED_HEAVY", "Audio/SFX/007_Brick_land_heavy"));

        // These four coin keys are registered one by one so that the COIN effect can list all four
        // in a single array.
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_COIN_1", "Audio/SFX/003_Coin_01"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_COIN_2", "Audio/SFX/003_Coin_02"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_COIN_3", "Audio/SFX/003_Coin_03"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_COIN_4", "Audio/SFX/003_Coin_04"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_BRICK_LOSE", "Audio/SFX/002_Brick_lose"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_PICKUP_SPELL", "Audio/SFX/006_Pickup_spell"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_SPAWN", "Audio/SFX/004_Brick_spawn"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_CAST_SPELL_LEVEL_1", "Audio/SFX/005_Cast_spell_level_01"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_CAST_SPELL_LEVEL_2", "Audio/SFX/005_Cast_spell_level_02"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_CAST_LIGHTNING_LEVEL_1", "Audio/SFX/013_Cast_lightning_level_01"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_CAST_LIGHTNING_LEVEL_2", "Audio/SFX/013_Cast_lightning_level_02"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_ADD_LIFE", "Audio/SFX/012_Add_life"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_SOLIDIFY", "Audio/SFX/009_Brick_petrify"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_FINISH_TOWER", "Audio/SFX/016_Finish_tower"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_DRUMROLL", "Audio/SFX/017_Drum_roll"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_PLACE_ROOF", "Audio/SFX/018_Roof_placed"));
        // A few entries pass three extra constructor values, here 1f, 1f and 1, while most pass
        // only a key and a path. The same three values appear on the bird, drag, start-game,
        // teacher and first hello entries.
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_SWOOSH", "Audio/SFX/011_Swoosh", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_COIN_LOOP", "Audio/SFX/010_Coin_loop"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_DARK_MAGIC", "Audio/SFX/025_Dark_magic"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_RUMBLE", "Audio/SFX/026_Rumble"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_BIRD_01", "Audio/SFX/027_Bird_01", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_BIRD_02", "Audio/SFX/027_Bird_02", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_ROTATE_BRICK", "Audio/SFX/028_Rotate_brick"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_DRAG_BRICK", "Audio/SFX/029_Drag_brick", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_SCORE_LOOP", "Audio/SFX/030_Score_count"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_SCORE_TAIL", "Audio/SFX/032_Score_tail"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_PHOTO", "Audio/SFX/031_Photo"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_START_GAME", "Audio/SFX/033_Start_game", 1f, 1f, 1));
        // This key points at the same clip path as SFX_BRICK_PLACED_HEAVY but passes 0.5f and
        // 1.6f. The result is two keys for one file that differ only in these constructor values.
        // The FIREWORKS event plays it through this key.
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_FIREWORKS", "Audio/SFX/007_Brick_land_heavy", 0.5f, 1.6f));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_UI_BUTTON_DOWN", "Audio/SFX/019_UI_Button_down"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_UI_PURCHASE", "Audio/SFX/020_Purchase"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_UI_MISSION_COMPLETE", "Audio/SFX/021_Mission_complete"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_UI_EARN_STAR", "Audio/SFX/022_Earn_star"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_UI_TAP", "Audio/SFX/023_UI_Tap"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_UI_ERROR", "Audio/SFX/024_UI_Error"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_UI_BEEP", "Audio/SFX/024_UI_Error_OLD"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_MANA_DEPLETED", "Audio/SFX/034_No_mana"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_MANA_REFILL", "Audio/SFX/035_Mana_refill"));
        AudioManager.Instance.RegisterAudio(new AudioData("SFX_EQUIP", "Audio/SFX/036_Equip"));

        //Speech
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_CAST_SPELL_1", "Audio/Speech/wizard_cast_1"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_CAST_SPELL_2", "Audio/Speech/wizard_cast_2"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_CAST_SPELL_3", "Audio/Speech/wizard_cast_3"));

        // The enemy cast numbers have gaps: 03, 06, 08, 10 and 12. Only these five keys exist, and
        // the LIGHTNING_START array must list exactly these names.
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_ENEMY_CAST_03", "Audio/Speech/enemy_cast_03"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_ENEMY_CAST_06", "Audio/Speech/enemy_cast_06"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_ENEMY_CAST_08", "Audio/Speech/enemy_cast_08"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_ENEMY_CAST_10", "Audio/Speech/enemy_cast_10"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_ENEMY_CAST_12", "Audio/Speech/enemy_cast_12"));

        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_ENEMY_INTRO_03", "Audio/Speech/enemy_intro_03"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_ENEMY_INTRO_04", "Audio/Speech/enemy_intro_04"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_ENEMY_INTRO_05", "Audio/Speech/enemy_intro_05"));

        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_ENEMY_LAUGH_01", "Audio/Speech/enemy_laugh_01"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_ENEMY_LAUGH_02", "Audio/Speech/enemy_laugh_02"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_ENEMY_LAUGH_04", "Audio/Speech/enemy_laugh_04"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_ENEMY_LAUGH_05", "Audio/Speech/enemy_laugh_05"));

        // All ten teacher keys carry the extra 1f, 1f, 1 values. Only some of them are referenced
        // by the tutorial effects below.
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_TEACHER_01", "Audio/Speech/teacher_01", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_TEACHER_02", "Audio/Speech/teacher_02", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_TEACHER_03", "Audio/Speech/teacher_03", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_TEACHER_04", "Audio/Speech/teacher_04", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_TEACHER_05", "Audio/Speech/teacher_05", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_TEACHER_06", "Audio/Speech/teacher_06", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_TEACHER_07", "Audio/Speech/teacher_07", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_TEACHER_08", "Audio/Speech/teacher_08", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_TEACHER_09", "Audio/Speech/teacher_09", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_TEACHER_10", "Audio/Speech/teacher_10", 1f, 1f, 1));

        // Only the first of the three hello keys carries the extra values. All three are used
        // together in the HELLO animation array.
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_WIZARD_HELLO", "Audio/Speech/wizard_happy_hello", 1f, 1f, 1));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_WIZARD_HELLO_01", "Audio/Speech/hello_01"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_WIZARD_HELLO_05", "Audio/Speech/hello_05"));

        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_WIZARD_YAY_02", "Audio/Speech/yay_02"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_WIZARD_YAY_05", "Audio/Speech/yay_05"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_WIZARD_YAY_07", "Audio/Speech/yay_07"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_WIZARD_YAY_09", "Audio/Speech/yay_09"));

        // Cast keys 02, 06 and 08 appear in the POWER_UP_CAST_STARTED array. Keys 03, 04, 06 and
        // 08 appear in the "action" animation array. So 02 is used only for spell casts, and 03
        // and 04 only for the animation.
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_WIZARD_CAST_02", "Audio/Speech/cast_02"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_WIZARD_CAST_03", "Audio/Speech/cast_03"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_WIZARD_CAST_04", "Audio/Speech/cast_04"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_WIZARD_CAST_06", "Audio/Speech/cast_06"));
        AudioManager.Instance.RegisterAudio(new AudioData("SPEECH_WIZARD_CAST_08", "Audio/Speech/cast_08"));

        // Called only after every clip key is registered, so whatever Init does with the registry
        // sees the complete set. A clip registered after this line would be added to an already
        // initialised manager.
        AudioManager.Instance.Init();

        // The generic parameter selects the effect class, here BrickPlacedAudioEffect instead of
        // the plain AudioEffect. This is the only registration that passes a fourth argument, a
        // list holding "MAIN". AudioEffectData always takes five values: a key, 0f, 1f, a bool and
        // a final float.
        AudioEffectManager.Instance.RegisterEffect(GameEvent.BRICK_PLACED, new AudioEffectData<BrickPlacedAudioEffect>("SFX_BRICK_PLACED", 0f, 1f, false, 1f), null, new List<string>() { "MAIN" });
        // RandomAudioEffectData takes an array of keys and three floats, with no bool. Every key
        // in the array must have been registered above.
        AudioEffectManager.Instance.RegisterEffect(GameEvent.COIN, new RandomAudioEffectData<AudioEffect>(new string[] { "SFX_COIN_1", "SFX_COIN_2", "SFX_COIN_3", "SFX_COIN_4" }, 0f, 1f, 1f));
        // The final value is 0.2f here, while most single-key effects use 1f. The same 0.2f
        // appears on the menu, mission, diploma, curtain and plain swoosh registrations.
        AudioEffectManager.Instance.RegisterEffect(GameEvent.ROTATE, new AudioEffectData<AudioEffect>("SFX_ROTATE_BRICK", 0f, 1f, false, 0.2f));
        // Dropping a brick and discarding one are separate events that share the same key and the
        // same values.
        AudioEffectManager.Instance.RegisterEffect(GameEvent.BRICK_DROPPED, new AudioEffectData<AudioEffect>("SFX_BRICK_LOSE", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.BRICK_DISCARDED, new AudioEffectData<AudioEffect>("SFX_BRICK_LOSE", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.POWERUP_ACQUIRED, new AudioEffectData<AudioEffect>("SFX_PICKUP_SPELL", 0f, 1f, false, 1f));

        // SFX_SPAWN is bound to more events than any other key. It is used for spawns, brick
        // changes, roofs, lock bodies, score and outfit endings, and the tutorial brick. Changing
        // that one clip changes the sound on all of them.
        AudioEffectManager.Instance.RegisterEffect(PowerUpEvent.MINIBASE_SPAWNED, new AudioEffectData<AudioEffect>("SFX_SPAWN", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(PowerUpEvent.BIRD_SPAWNED, new AudioEffectData<AudioEffect>("SFX_SPAWN", 0f, 1f, false, 1f));

        AudioEffectManager.Instance.RegisterEffect(GameEvent.BRICK_CHANGED, new AudioEffectData<AudioEffect>("SFX_SPAWN", 0f, 1f, false, 1f));

        AudioEffectManager.Instance.RegisterEffect(PowerUpEvent.MINIBASE_VINE_PIECE_SPAWNED, new AudioEffectData<AudioEffect>("SFX_DRAG_BRICK", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(PowerUpEvent.MINIBASE_VINE_TOP_SPAWNED, new AudioEffectData<AudioEffect>("SFX_SPAWN", 0f, 1f, false, 1f));

        // CastAudioEffect receives no key at all, only null and false. Any sound it produces must
        // come from the effect class itself. The null third argument is passed explicitly, as it
        // is on the next line.
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.POWER_UP_CAST_STARTED, new EffectData<CastAudioEffect>(null, false), null);
        // A second registration on POWER_UP_CAST_STARTED. Its third value is 1.13f instead of 1f,
        // the same as the other speech arrays except the laugh array (1.15f) and the teacher
        // entries (1.5f).
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.POWER_UP_CAST_STARTED, new RandomAudioEffectData<AudioEffect>(new string[] { "SPEECH_WIZARD_CAST_02", "SPEECH_WIZARD_CAST_06", "SPEECH_WIZARD_CAST_08", "SPEECH_CAST_SPELL_1", "SPEECH_CAST_SPELL_2" }, 0f, 1.13f, 1f), null);
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.UNDO_CAST_STARTED, new AudioEffectData<AudioEffect>("SFX_CAST_LIGHTNING_LEVEL_1", 0f, 1f, false, 1f));

        // The three CharacterEvent.ANIMATION registrations differ only in their key arrays and
        // their third argument: "action", "waving" and "HELLO". That string is what tells them
        // apart for the same event.
        AudioEffectManager.Instance.RegisterEffect(CharacterEvent.ANIMATION, new RandomAudioEffectData<AudioEffect>(new string[] { "SPEECH_WIZARD_CAST_03", "SPEECH_WIZARD_CAST_04", "SPEECH_WIZARD_CAST_06", "SPEECH_WIZARD_CAST_08", "SPEECH_CAST_SPELL_1", "SPEECH_CAST_SPELL_2", "SPEECH_CAST_SPELL_3" }, 0f, 1.13f, 1f), "action");
        AudioEffectManager.Instance.RegisterEffect(CharacterEvent.ANIMATION, new RandomAudioEffectData<AudioEffect>(new string[] { "SPEECH_WIZARD_YAY_02", "SPEECH_WIZARD_YAY_05", "SPEECH_WIZARD_YAY_07", "SPEECH_WIZARD_YAY_09" }, 0f, 1.13f, 1f), "waving");
        AudioEffectManager.Instance.RegisterEffect(CharacterEvent.ANIMATION, new RandomAudioEffectData<AudioEffect>(new string[] { "SPEECH_WIZARD_HELLO", "SPEECH_WIZARD_HELLO_01", "SPEECH_WIZARD_HELLO_05" }, 0f, 1.13f, 1f), "HELLO");

        // LIGHTNING_START receives two registrations: a speech array ending in 0.67f and the
        // dark-magic clip ending in 1f. The enemy speech arrays all use 0.67f as their last value.
        AudioEffectManager.Instance.RegisterEffect(EnemyEvent.LIGHTNING_START, new RandomAudioEffectData<AudioEffect>(new string[] { "SPEECH_ENEMY_CAST_03", "SPEECH_ENEMY_CAST_06", "SPEECH_ENEMY_CAST_08", "SPEECH_ENEMY_CAST_10", "SPEECH_ENEMY_CAST_12" }, 0f, 1.13f, 0.67f));
        AudioEffectManager.Instance.RegisterEffect(EnemyEvent.LIGHTNING_START, new AudioEffectData<AudioEffect>("SFX_DARK_MAGIC", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EnemyEvent.FEED_FORWARD_START, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0f, 1f, false, 1f));

        // FEED_FORWARD_START now has two registrations. This one passes 0.3f as its second value,
        // while the swoosh registered just above passes 0f. The same 0.3f appears on the laugh
        // array.
        AudioEffectManager.Instance.RegisterEffect(EnemyEvent.FEED_FORWARD_START, new RandomAudioEffectData<AudioEffect>(new string[] { "SPEECH_ENEMY_INTRO_03", "SPEECH_ENEMY_INTRO_04", "SPEECH_ENEMY_INTRO_05" }, 0.3f, 1.13f, 0.67f));
        AudioEffectManager.Instance.RegisterEffect(EnemyEvent.LAUGH_START, new RandomAudioEffectData<AudioEffect>(new string[] { "SPEECH_ENEMY_LAUGH_01", "SPEECH_ENEMY_LAUGH_02", "SPEECH_ENEMY_LAUGH_04", "SPEECH_ENEMY_LAUGH_05" }, 0.3f, 1.15f, 0.67f));

        // TUTORIAL_SHOW_MASTER gets the teacher line here and a swoosh later in the method, so the
        // event ends up with two registrations. TUTORIAL_SPAWN_BRICK and TUTORIAL_REMOVE_BRICKS
        // both use SPEECH_TEACHER_03.
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.TUTORIAL_SHOW_MASTER, new AudioEffectData<AudioEffect>("SPEECH_TEACHER_01", 0f, 1.5f, false, 0.67f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.TUTORIAL_SPAWN_BRICK, new AudioEffectData<AudioEffect>("SPEECH_TEACHER_03", 0f, 1.5f, false, 0.67f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.TUTORIAL_REMOVE_BRICKS, new AudioEffectData<AudioEffect>("SPEECH_TEACHER_03", 0f, 1.5f, false, 0.67f));
        // A two-key array, listed as 08 then 06. TUTORIAL_HIDE_MASTER gets a second, swoosh
        // registration with 0.3f further down.
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.TUTORIAL_HIDE_MASTER, new RandomAudioEffectData<AudioEffect>(new string[] { "SPEECH_TEACHER_08", "SPEECH_TEACHER_06" }, 0f, 1.5f, 0.67f));

        AudioEffectManager.Instance.RegisterEffect(EnemyEvent.BIRD_SQUAWK, new AudioEffectData<AudioEffect>("SFX_BIRD_01", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EnemyEvent.BIRD_HIT, new AudioEffectData<AudioEffect>("SFX_BIRD_02", 0f, 1f, false, 1f));

        // The only registration whose bool argument is true. All other AudioEffectData calls pass
        // false.
        AudioEffectManager.Instance.RegisterEffect(GameEvent.CHECKPOINT_REACHED, new AudioEffectData<AudioEffect>("SFX_SOLIDIFY", 0f, 1f, true, 1f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.EXTRA_LIFE, new AudioEffectData<AudioEffect>("SFX_ADD_LIFE", 0f, 1f, false, 1f));

        // The start and stop loop registrations name the same key, SFX_COIN_LOOP, with different
        // effect classes. If the key is renamed, both lines must change together.
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.START_COIN_LOOP, new AudioEffectData<StartLoopedAudioEffect>("SFX_COIN_LOOP", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.STOP_COIN_LOOP, new AudioEffectData<StopLoopedAudioEffect>("SFX_COIN_LOOP", 0f, 1f, false, 1f));
        // STOP_COIN_LOOP receives a second registration that plays the fourth coin clip. It passes
        // EffectEvent.NATURAL as its third argument, as STOP_HEAD_START does later.
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.STOP_COIN_LOOP, new AudioEffectData<AudioEffect>("SFX_COIN_4", 0f, 1f, false, 1f), EffectEvent.NATURAL);

        AudioEffectManager.Instance.RegisterEffect(GameEvent.ROOF_SPAWNED, new AudioEffectData<AudioEffect>("SFX_SPAWN", 0f, 1f, false, 1f));
        // GAME_OVER receives two registrations. The second uses RoofAudioEffect with the drum-roll
        // key. The same drum-roll key is also driven by StartLoopedAudioEffect and
        // StopLoopedAudioEffect for the outfit change.
        AudioEffectManager.Instance.RegisterEffect(GameEvent.GAME_OVER, new AudioEffectData<AudioEffect>("SFX_FINISH_TOWER", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.GAME_OVER, new AudioEffectData<RoofAudioEffect>("SFX_DRUMROLL", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.ROOF_PLACED, new AudioEffectData<AudioEffect>("SFX_PLACE_ROOF", 0f, 1f, false, 1f));

        AudioEffectManager.Instance.RegisterEffect(EffectEvent.START_SCORE_LOOP, new AudioEffectData<StartLoopedAudioEffect>("SFX_SCORE_LOOP", 0f, 1f, false, 1f));
        // STOP_SCORE_LOOP receives three registrations: the loop stop, the score tail and the
        // spawn clip, all with 0f as their second value.
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.STOP_SCORE_LOOP, new AudioEffectData<StopLoopedAudioEffect>("SFX_SCORE_LOOP", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.STOP_SCORE_LOOP, new AudioEffectData<AudioEffect>("SFX_SCORE_TAIL", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.STOP_SCORE_LOOP, new AudioEffectData<AudioEffect>("SFX_SPAWN", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.SHOW_DRIFTING_MESSAGE, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.HIDE_DRIFTING_MESSAGE, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0f, 1f, false, 1f));
        // The in-menu message variants differ from the plain show and hide registrations above
        // only in their final value, 0.2f instead of 1f.
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.SHOW_DRIFTING_MESSAGE_IN_MENU, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0f, 1f, false, 0.2f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.HIDE_DRIFTING_MESSAGE_IN_MENU, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0f, 1f, false, 0.2f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.PHOTO_FLASH, new AudioEffectData<AudioEffect>("SFX_PHOTO", 0f, 1f, false, 1f));

        // SFX_UI_ERROR is shared by three events: the prompt opening, not enough coins, and text
        // bubble init.
        AudioEffectManager.Instance.RegisterEffect(PopupEvent.OPEN_PROMPT, new AudioEffectData<AudioEffect>("SFX_UI_ERROR", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.NOT_ENOUGH_COINS, new AudioEffectData<AudioEffect>("SFX_UI_ERROR", 0f, 1f, false, 1f));
        // Registered under a string literal instead of an event constant, so this name must match,
        // exactly, whatever is raised elsewhere. GameEvent.EXTRA_LIFE is bound to the same key
        // separately.
        AudioEffectManager.Instance.RegisterEffect("EXTRA_LIVE", new AudioEffectData<AudioEffect>("SFX_ADD_LIFE", 0f, 1f, false, 1f));

        // Same start and stop pattern as the coin loop, this time with SFX_RUMBLE. Both
        // registrations must keep the same key.
        AudioEffectManager.Instance.RegisterEffect(GameEvent.START_HEAD_START, new AudioEffectData<StartLoopedAudioEffect>("SFX_RUMBLE", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.STOP_HEAD_START, new AudioEffectData<StopLoopedAudioEffect>("SFX_RUMBLE", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.STOP_HEAD_START, new AudioEffectData<AudioEffect>("SFX_BRICK_PLACED_HEAVY", 0f, 1f, false, 1f), EffectEvent.NATURAL);

        AudioEffectManager.Instance.RegisterEffect(GameEvent.START_GAME, new AudioEffectData<AudioEffect>("SFX_START_GAME", 0f, 1f, false, 1f));
        // The curtain swoosh passes 0.1f as its second value, compared with 0f on the plain SWOOSH
        // event below.
        AudioEffectManager.Instance.RegisterEffect(GameEvent.CLOSE_CURTAIN, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0.1f, 1f, false, 0.2f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.HIDE_LOGO, new AudioEffectData<AudioEffect>("SFX_START_GAME", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.SWOOSH, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0f, 1f, false, 0.2f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.FIREWORKS, new AudioEffectData<AudioEffect>("SFX_FIREWORKS", 0f, 1f, false, 1f));

        AudioEffectManager.Instance.RegisterEffect(EffectEvent.LOCK_BODY_DESTROY, new AudioEffectData<AudioEffect>("SFX_SPAWN", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.LOCK_CHAIN_DESTROY, new AudioEffectData<AudioEffect>("SFX_UI_TAP", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.WORLD_UNLOCKED, new AudioEffectData<AudioEffect>("SFX_PLACE_ROOF", 0f, 1f, false, 1f));

        AudioEffectManager.Instance.RegisterEffect(EffectEvent.SHOW_MISSION, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0f, 1f, false, 0.2f));
        // Hide passes 0.25f as its second value, while show passes 0f. The diploma pair below
        // repeats the same values.
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.HIDE_MISSION, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0.25f, 1f, false, 0.2f));

        AudioEffectManager.Instance.RegisterEffect(EffectEvent.SHOW_DIPLOMA, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0f, 1f, false, 0.2f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.HIDE_DIPLOMA, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0.25f, 1f, false, 0.2f));

        AudioEffectManager.Instance.RegisterEffect(MissionEvent.SHOW_COMPLETED_CHECK, new AudioEffectData<AudioEffect>("SFX_UI_MISSION_COMPLETE", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(MissionEvent.CREATE_STAR, new AudioEffectData<AudioEffect>("SFX_UI_EARN_STAR", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.STAR_SHOWN, new AudioEffectData<AudioEffect>("SFX_BRICK_PLACED", 0f, 1f, false, 1f));

        AudioEffectManager.Instance.RegisterEffect(EffectEvent.LEVEL_UP_START, new AudioEffectData<AudioEffect>("SFX_FINISH_TOWER", 0f, 1f, false, 1f));
        // LEVEL_SEAL_SHOWN receives three registrations. Two pass 0f as their second value and the
        // roof clip passes 0.3f.
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.LEVEL_SEAL_SHOWN, new AudioEffectData<AudioEffect>("SFX_BRICK_PLACED_HEAVY", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.LEVEL_SEAL_SHOWN, new AudioEffectData<AudioEffect>("SFX_SCORE_TAIL", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.LEVEL_SEAL_SHOWN, new AudioEffectData<AudioEffect>("SFX_PLACE_ROOF", 0.3f, 1f, false, 1f));

        AudioEffectManager.Instance.RegisterEffect(EffectEvent.TUTORIAL_LIGHTNING_LIGHT, new AudioEffectData<AudioEffect>("SFX_CAST_LIGHTNING_LEVEL_1", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.TUTORIAL_LIGHTNING_HEAVY, new AudioEffectData<AudioEffect>("SFX_CAST_LIGHTNING_LEVEL_2", 0f, 1f, false, 1f));
        // TUTORIAL_SPAWN_BRICK receives its second registration here, the first being the teacher
        // line.
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.TUTORIAL_SPAWN_BRICK, new AudioEffectData<AudioEffect>("SFX_SPAWN", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.TUTORIAL_SHOW_HEALTH, new AudioEffectData<AudioEffect>("SFX_ADD_LIFE", 0.3f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.TUTORIAL_SHOW_UNDO_BUTTON, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.TUTORIAL_SHOW_MASTER, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.TUTORIAL_HIDE_MASTER, new AudioEffectData<AudioEffect>("SFX_SWOOSH", 0.3f, 1f, false, 1f));

        // The drum roll starts as a loop here. STOP_CHANGE_OUTFIT then receives three
        // registrations: the loop stop, the add-life clip and the spawn clip.
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.START_CHANGE_OUTFIT, new AudioEffectData<StartLoopedAudioEffect>("SFX_DRUMROLL", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.STOP_CHANGE_OUTFIT, new AudioEffectData<StopLoopedAudioEffect>("SFX_DRUMROLL", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.STOP_CHANGE_OUTFIT, new AudioEffectData<AudioEffect>("SFX_ADD_LIFE", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.STOP_CHANGE_OUTFIT, new AudioEffectData<AudioEffect>("SFX_SPAWN", 0f, 1f, false, 1f));

        // The shop purchase, button down, tap, text bubble init and equip events each map to a
        // single UI clip.
        AudioEffectManager.Instance.RegisterEffect(ShopEvent.PURCHASE, new AudioEffectData<AudioEffect>("SFX_UI_PURCHASE", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.BUTTON_DOWN, new AudioEffectData<AudioEffect>("SFX_UI_BUTTON_DOWN", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.TAP, new AudioEffectData<AudioEffect>("SFX_UI_TAP", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(TextBubbleEvent.INIT, new AudioEffectData<AudioEffect>("SFX_UI_ERROR", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(GameEvent.SELECTABLE_SHOP_ITEM_EQUIPPED, new AudioEffectData<AudioEffect>("SFX_EQUIP", 0f, 1f, false, 1f));

        // Mana depletion and refill come from two different event types, EffectEvent and
        // PowerUpEvent.
        AudioEffectManager.Instance.RegisterEffect(EffectEvent.MANA_DEPLETED, new AudioEffectData<AudioEffect>("SFX_MANA_DEPLETED", 0f, 1f, false, 1f));
        AudioEffectManager.Instance.RegisterEffect(PowerUpEvent.EXTRA_MANA, new AudioEffectData<AudioEffect>("SFX_MANA_REFILL", 0f, 1f, false, 1f));

        // Called once, after every effect is registered and after AudioManager.Init has already
        // run. This keeps the order set out at the top of Execute.
        AudioEffectManager.Instance.Init();
    }
}
