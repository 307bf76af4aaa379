/*
 * Configures the base perk with a 30-number pool, so it fires on a game's first spawned brick and
 * once in every 30 spawns after that.
 */
using UnityEngine;

public class CastlePerk : HouseBrickPerk
{
	protected override void _Init ()
	{
		_chance = 30;
	}
	
	protected override void _Executeperk (Brick brick)
	{
	}
}
