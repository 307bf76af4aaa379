/*
 * Event type names for visual and UI effects, plus a delay, which no other event class here
 * carries. Most names come in pairs such as SHOW_/HIDE_ and START_/STOP_, with separate _COMPLETE
 * names for steps whose end is reported on its own. The delay is set at construction and exposed
 * read-only; how it is applied is left to whoever handles the event.
 */
using UnityEngine;

public class EffectEvent : BaseEvent
{
	/// <summary>
	/// These are static fields, not const, so they cannot be switch case labels and must be
	/// compared by string value; the wide padding only aligns the names.
	/// </summary>
	static public string										SHOW_DRIFTING_MESSAGE = "SHOW_DRIFTING_MESSAGE";
	static public string										HIDE_DRIFTING_MESSAGE = "HIDE_DRIFTING_MESSAGE";
	static public string										SHOW_DRIFTING_MESSAGE_IN_MENU = "SHOW_DRIFTING_MESSAGE_IN_MENU";
	static public string										HIDE_DRIFTING_MESSAGE_IN_MENU = "HIDE_DRIFTING_MESSAGE_IN_MENU";
	static public string										POWER_UP_CAST_STARTED = "POWER_UP_CAST_STARTED";
	static public string										UNDO_CAST_STARTED = "UNDO_CAST_STARTED";	
	static public string										START_COIN_LOOP = "START_COIN_LOOP";
	static public string										STOP_COIN_LOOP = "STOP_COIN_LOOP";
	static public string										START_SCORE_LOOP = "START_SCORE_LOOP";
	static public string										STOP_SCORE_LOOP = "STOP_SCORE_LOOP";
	static public string										PHOTO_FLASH = "PHOTO_FLASH";
	static public string										SHOW_MISSION = "SHOW_MISSION";
	static public string										HIDE_MISSION = "HIDE_MISSION";
	static public string										SHOW_DIPLOMA = "SHOW_DIPLOMA";
	static public string										SHOW_DIPLOMA_COMPLETE = "SHOW_DIPLOMA_COMPLETE";
	static public string										HIDE_DIPLOMA = "HIDE_DIPLOMA";
	static public string										HIDE_DIPLOMA_COMPLETE = "HIDE_DIPLOMA_COMPLETE";
	static public string										NOT_ENOUGH_COINS = "NOT_ENOUGH_COINS";
	static public string										TUTORIAL_LIGHTNING_LIGHT = "TUTORIAL_LIGHTNING_LIGHT";
	static public string										TUTORIAL_LIGHTNING_HEAVY = "TUTORIAL_LIGHTNING_HEAVY";
	static public string										TUTORIAL_SPAWN_BRICK = "TUTORIAL_SPAWN_BRICK";
	static public string										TUTORIAL_REMOVE_BRICKS = "TUTORIAL_REMOVE_BRICKS";
	static public string										TUTORIAL_SHOW_HEALTH = "TUTORIAL_SHOW_HEALTH";
	static public string										TUTORIAL_SHOW_UNDO_BUTTON = "TUTORIAL_SHOW_UNDO_BUTTON";
	static public string										TUTORIAL_SHOW_MASTER = "TUTORIAL_SHOW_MASTER";
	static public string										TUTORIAL_HIDE_MASTER = "TUTORIAL_HIDE_MASTER";
	static public string										TUTORIAL_MASTER_SPEAK_NEUTRAL = "TUTORIAL_MASTER_SPEAK_NEUTRAL";
	static public string										TUTORIAL_MASTER_SPEAK_HAPPY = "TUTORIAL_MASTER_SPEAK_HAPPY";
	static public string										LEVEL_SEAL_SHOWN = "LEVEL_SEAL_SHOWN";
	static public string										LEVEL_UP_START = "LEVEL_UP_START";
	static public string										LOCK_CHAIN_DESTROY = "LOCK_CHAIN_DESTROY";
	static public string										LOCK_BODY_DESTROY = "LOCK_BODY_DESTROY";
	static public string										WORLD_UNLOCKED = "WORLD_UNLOCKED";
	static public string										NATURAL = "NATURAL";
	static public string										START_CHANGE_OUTFIT = "START_CHANGE_OUTFIT";
	static public string										STOP_CHANGE_OUTFIT = "STOP_CHANGE_OUTFIT";
	static public string										MANA_DEPLETED = "MANA_DEPLETED";
	
	/// <summary>
	/// delayIn defaults to 0, so events built without it report no delay; any value, negative
	/// included, is stored as given.
	/// </summary>
	public EffectEvent(string eventTypeIn, object dataIn = null, float delayIn = 0) : base(eventTypeIn, dataIn)
	{
		_delay = delayIn;
	}
	
	/// <summary>
	/// Read-only, so the delay cannot change after the event is built.
	/// </summary>
	public float delay { get { return _delay; } }
	
	// Member vars
	
	private float _delay;
}
