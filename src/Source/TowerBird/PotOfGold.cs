/*
 * Configures the base perk with a 10-number pool, so it fires on a game's first spawned brick and
 * once in every 10 spawns after that.
 */
using UnityEngine;

public class PotOfGold : HouseBrickPerk
{
	protected override void _Init ()
	{
		_chance = 10;
	}
	
	protected override void _Executeperk (Brick brick)
	{
	}
}
