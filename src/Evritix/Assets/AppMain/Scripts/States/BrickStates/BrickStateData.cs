/*
 * Payloads handed to brick state Enable calls. The golden data carries a level compared against
 * GoldenBrickStateController's LEVEL values. The stabilize data holds a read-only depth, delay and
 * solidify flag, with solidify defaulting to false.
 */
using UnityEngine;

public class BrickStateData : StateData
{
	public BrickStateData()
	{
	}
}

public class GoldenBrickStateData : BrickStateData
{
	public int level;
	
	public GoldenBrickStateData( int levelIn )
	{
		level = levelIn;
	}
}

public class StabilizeBrickStateData : BrickStateData
{
	private int _depth;
	private float _delay;
	private bool _solidify;

	public StabilizeBrickStateData( int depthIn, float delayIn, bool solidifyIn = false )
	{
		_depth = depthIn;
		_delay = delayIn;
		_solidify = solidifyIn;
	}

	public int depth
	{
		get { return _depth; }
	}

	public float delay
	{
		get { return _delay; }
	}

	public bool solidify
	{
		get { return _solidify; }
	}
}
