/*
 * Power-up event type names for mini base and vine spawns, bird spawns and extra mana; being
 * static fields, they work the same though declared after the constructor.
 */
using UnityEngine;

public class PowerUpEvent : BaseEvent
{
	public PowerUpEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
	}

	static public string MINIBASE_SPAWNED = "MINIBASE_SPAWNED";
	static public string MINIBASE_VINE_PIECE_SPAWNED = "MINIBASE_VINE_PIECE_SPAWNED";
	static public string MINIBASE_VINE_TOP_SPAWNED = "MINIBASE_VINE_TOP_SPAWNED";
	static public string BIRD_SPAWNED = "BIRD_SPAWNED";
	static public string EXTRA_MANA = "EXTRA_MANA";
}
