/*
 * Event type names raised around enemies: start/stop pairs for feed-forward, casting and
 * introduction, single start names for lightning, laugh and brick effects, and two bird names.
 */
using UnityEngine;

public class EnemyEvent : BaseEvent
{
	static public string FEED_FORWARD_START = "FEED_FORWARD_START";
	static public string FEED_FORWARD_STOP = "FEED_FORWARD_STOP";

	static public string CAST_START = "CAST_START";
	static public string CAST_STOP = "CAST_STOP";

	static public string INTRODUCTION_START = "INTRODUCTION_START";
	static public string INTRODUCTION_STOP = "INTRODUCTION_STOP";
	
	static public string LIGHTNING_START = "LIGHTNING_START";
	static public string LAUGH_START = "LAUGH_START";
	static public string START_BRICK_EFFECT = "START_BRICK_EFFECT";

	static public string BIRD_SQUAWK = "BIRD_SQUAWK";
	static public string BIRD_HIT = "BIRD_HIT";
	
	public EnemyEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
	}
}
