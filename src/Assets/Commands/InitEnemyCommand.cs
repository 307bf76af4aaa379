/*
 * Defines five enemy types and assigns them cumulatively to worlds. WORLD_2 gets only
 * EnemySpeedUp, WORLD_3 adds EnemyIce and EnemyObstacle, and WORLD_4 to WORLD_6 get all five. The
 * same Enemy instances are registered in several worlds, so any state on one object is shared
 * across them. All registrations and firstEnemy are set before Init.
 */
using UnityEngine;

public class InitEnemyCommand : AbstractCommand
{
	public InitEnemyCommand() : base(null, null)
	{
	}

	public override void Execute()
	{
		Enemy enemy = new Enemy("EnemySpeedUp", null, 0);
		// Each enemy after the first names a key formed from the previous enemy's name plus
		// _End_Count_Total. It pairs that key with 3, or with 2 for EnemyLarge. EnemySpeedUp has
		// null and 0.
		Enemy enemy2 = new Enemy("EnemyIce", "EnemySpeedUp_End_Count_Total", 3);
		Enemy enemy3 = new Enemy("EnemyObstacle", "EnemyIce_End_Count_Total", 3);
		Enemy enemy4 = new Enemy("EnemyInvisible", "EnemyObstacle_End_Count_Total", 3);
		Enemy enemy5 = new Enemy("EnemyLarge", "EnemyInvisible_End_Count_Total", 2);

		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_2", enemy);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_3", enemy);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_3", enemy2);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_3", enemy3);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_4", enemy);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_4", enemy2);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_4", enemy3);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_4", enemy4);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_4", enemy5);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_5", enemy);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_5", enemy2);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_5", enemy3);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_5", enemy4);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_5", enemy5);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_6", enemy);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_6", enemy2);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_6", enemy3);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_6", enemy4);
		Singleton<EnemyManager>.Instance.RegisterEnemy("WORLD_6", enemy5);

		// firstEnemy is EnemyLarge, the last one defined, not EnemySpeedUp.
		Singleton<EnemyManager>.Instance.firstEnemy = enemy5;

		Singleton<EnemyManager>.Instance.Init();
	}
}
