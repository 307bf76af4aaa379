/*
 * Game-wide event type names covering game flow, pause and curtain, bricks and roofs, power-ups,
 * worlds, levels, tutorials, ads and menu buttons. Each name is a public static string whose text
 * equals its field name. A GameEvent is built from one of these names plus optional data, both
 * passed to BaseEvent. AVAILABLE_VALUES gathers a subset of the names into an array, which is
 * built once when the static fields are initialized.
 */
using UnityEngine;

public class GameEvent : BaseEvent
{
	/// <summary>
	/// These are static fields rather than const, so they cannot serve as switch case labels, any
	/// code may reassign them, and comparisons must be by string value.
	/// </summary>
	static public string GAME_READY = "GAME_READY";
	static public string START_GAME = "START_GAME";
	static public string GAME_OVER = "GAME_OVER";
	static public string RESTART = "RESTART";
	static public string END_GAME = "END_GAME";
	static public string NORMAL_GAME_ENDED = "NORMAL_GAME_ENDED";
	static public string ABORT_GAME_ENDED = "ABORT_GAME_ENDED";
	
	static public string REQUEST_RESUME = "REQUEST_RESUME";
	static public string REQUEST_RESTART = "REQUEST_RESTART";
	static public string REQUEST_QUIT = "REQUEST_QUIT";
	static public string REQUEST_MARKET = "REQUEST_MARKET";	
	static public string BACK = "BACK";
	static public string NEXT = "NEXT";
	
	static public string RESUME = "RESUME";
	static public string PAUSE = "PAUSE";	
	static public string HIDE_PAUSE_BUTTON = "HIDE_PAUSE_BUTTON";
	static public string SHOW_PAUSE_BUTTON = "SHOW_PAUSE_BUTTON";
	
	static public string CLOSE_CURTAIN = "CLOSE_CURTAIN";
	static public string CURTAIN_CLOSED = "CURTAIN_CLOSED";
	static public string CURTAIN_OPENED = "CURTAIN_OPENED";
	
	static public string ROTATE = "ROTATE";
	static public string MOVE_DOWN_STARTED = "MOVE_DOWN_STARTED";
	static public string MOVE_DOWN_STOPPED = "MOVE_DOWN_STOPPED";
	static public string BRICK_SPAWNED = "BRICK_SPAWNED";
	static public string BRICK_PLACED = "BRICK_PLACED";
	static public string ROOF_SPAWNED = "ROOF_SPAWNED";
	static public string ROOF_PLACED = "ROOF_PLACED";
	static public string BRICK_COLLIDED = "BRICK_COLLIDED";
	static public string BRICK_CHANGED = "BRICK_CHANGED";
	static public string BRICK_REMOVED = "BRICK_REMOVED";
	static public string BRICK_DROPPED = "BRICK_DROPPED";
	static public string BRICK_DISCARDED = "BRICK_DISCARDED";
	static public string BRICK_MOVED = "BRICK_MOVED";
	static public string BRICK_MOVED_HORIZONTALLY = "BRICK_MOVED_HORIZONTALLY";
	static public string NEXT_BRICK_PICKED = "NEXT_BRICK_PICKED";
	static public string CHECKPOINT_REACHED = "CHECKPOINT_REACHED";
	static public string CHECKPOINT_SOLIDIFIED = "CHECKPOINT_SOLIDIFIED";
	static public string COLOR_CHANGE = "COLOR_CHANGE";
	static public string EXTRA_LIFE = "EXTRA_LIFE";
	static public string START_HEAD_START = "START_HEAD_START";
	static public string STOP_HEAD_START = "STOP_HEAD_START";
	static public string REVIVE_START = "REVIVE_START";
	static public string REVIVE_COMPLETE = "REVIVE_COMPLETE";
	static public string TOWER_LEVEL_UP_COMPLETED = "TOWER_LEVEL_UP_COMPLETED";
	static public string FIREWORKS = "FIREWORKS";
	static public string COIN = "COIN";
	static public string DEBUG_LOSE_LIFE = "DEBUG_LOSE_LIFE";
	static public string POWERUP_ACQUIRED = "POWERUP_ACQUIRED";
	static public string POWERUP_USED = "POWERUP_USED";
	static public string POWERUP_UPGRADED = "POWERUP_UPGRADED";
	static public string POWERUP_UPGRADED_TO_MAX = "POWERUP_UPGRADED_TO_MAX";
	static public string POWERUP_TRAIL_TARGET_CREATED = "POWERUP_TRAIL_TARGET_CREATED";
	static public string HAT_CHANGED = "HAT_CHANGED";
	static public string SELECTABLE_SHOP_ITEM_EQUIPPED = "SELECTABLE_SHOP_ITEM_EQUIPPED";
	static public string OBSTACLE_HIT = "OBSTACLE_HIT";
	static public string INGAME_EVENT_STARTED = "INGAME_EVENT_STARTED";
	static public string INGAME_EVENT_ENDED = "INGAME_EVENT_ENDED";	
	static public string STAR_SHOWN = "STAR_SHOWN";
	static public string SHOW_NEXT_STAR = "SHOW_NEXT_STAR";
	/// <summary>
	/// Same text as ProgressEvent.LEVEL_UP, so code that checks only the type string cannot tell
	/// the two apart.
	/// </summary>
	static public string LEVEL_UP = "LEVEL_UP";
	static public string LEVEL_UP_READY = "LEVEL_UP_READY";
	static public string LEVEL_UP_COMPLETED = "LEVEL_UP_COMPLETED";
	static public string ENEMY_CAST_SEQUENCE_START = "ENEMY_CAST_SEQUENCE_START";
	static public string ENEMY_CAST_SEQUENCE_DONE = "ENEMY_CAST_SEQUENCE_DONE";
	static public string ENEMY_CAST_DONE = "ENEMY_CAST_DONE";
	/// <summary>
	/// The text differs from VarName.UNDO_USED, which is UndoUsed, so the two are not
	/// interchangeable as keys.
	/// </summary>
	static public string UNDO_USED = "UNDO_USED";
	static public string ENEMY_BLOCKER_USED = "ENEMY_BLOCKER_USED";
	static public string USE_DEPLETED_MANA = "USE_DEPLETED_MANA";
	static public string POWERUP_DESPAWNED = "POWERUP_DESPAWNED";
	static public string POWERUP_REPLACED = "POWERUP_REPLACED";
	static public string TUTORIAL_COMPLETE = "TUTORIAL_COMPLETE";
	static public string TUTORIAL_PANEL_OPEN = "TUTORIAL_PANEL_OPEN";
	static public string MORE_GAMES = "MORE_GAMES";
	static public string FREE_COINS = "FREE_COINS";
	/// <summary>
	/// BUTTON_DOWN and TAP are distinct names, and only BUTTON_DOWN is in AVAILABLE_VALUES.
	/// </summary>
	static public string BUTTON_DOWN = "BUTTON_DOWN";
	static public string TAP = "TAP";
	static public string START_WORLD = "START_WORLD";
	static public string NEXT_WORLD = "NEXT_WORLD";
	static public string PREV_WORLD = "PREV_WORLD";
	static public string WORLD_UNLOCK_SHOWN = "WORLD_UNLOCK_SHOWN";
	static public string WORLD_CHANGE_COMPLETE = "WORLD_CHANGE_COMPLETE";
	static public string WORLD_LEVEL_COMPLETED = "WORLD_LEVEL_COMPLETED";
	static public string AD_SHOWN = "AD_SHOWN";
	static public string AD_FAILED = "AD_FAILED";
	static public string BANNER_AD_SHOWN = "BANNER_AD_SHOWN";
	static public string BANNER_AD_FAILED = "BANNER_AD_FAILED";
	static public string RESET_STATS = "RESET_STATS";
	static public string RESET_GAME = "RESET_GAME";
	static public string HIDE_LOGO = "HIDE_LOGO";

	static public string SWOOSH = "SWOOSH";

	/// <summary>
	/// NONE is an ordinary name, not null or empty, and it is the first entry of AVAILABLE_VALUES.
	/// </summary>
	static public string NONE = "NONE";

	/// <summary>
	/// RESTORE_PURCHASES and SKIP come after the other names but still above AVAILABLE_VALUES,
	/// which uses both.
	/// </summary>
	static public string RESTORE_PURCHASES = "RESTORE_PURCHASES";
	static public string SKIP = "SKIP";
	/// <summary>
	/// Holds 22 of the names. Every field used here must be declared above this line, because
	/// static initializers run in textual order and a field declared later would still be null when
	/// the array is filled. The array takes the references at that moment, so reassigning a field
	/// later does not change it. The array itself is a public, non-readonly field whose entries any
	/// code can overwrite.
	/// </summary>
	static public string[] AVAILABLE_VALUES = new string[]{NONE, RESET_STATS, RESTORE_PURCHASES, REQUEST_RESUME, REQUEST_RESTART, REQUEST_QUIT, REQUEST_MARKET, BACK, NEXT, SKIP, MORE_GAMES, FREE_COINS, DEBUG_LOSE_LIFE, BUTTON_DOWN, ROOF_PLACED, SHOW_PAUSE_BUTTON, HIDE_PAUSE_BUTTON, START_WORLD, NEXT_WORLD, PREV_WORLD, HIDE_LOGO, SWOOSH};

	/// <summary>
	/// Adds no fields of its own; eventTypeIn and dataIn go straight to BaseEvent, with data null
	/// unless given.
	/// </summary>
	public GameEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
	}
}
