/*
 * Obstacle enemy controller with its own four animation clips. Its lightning starts 20 units
 * straight above the enemy rather than at the current brick, and it still ends at the enemy.
 */
using UnityEngine;

public class EnemyObstacleController : EnemyController
{
    private static int LIGHTNING_HEIGHT = 20;

    protected override void _Init()
    {
        base._Init();
        _idleAnimationId = "EnemyObstacleIdle";
        _castAnimationId = "EnemyObstacleCast";
        _talkingAnimationId = "EnemyObstacleTalking";
        _laughingAnimationId = "EnemyObstacleLaughing";
    }

    protected override void _CreateLightning()
    {
        base._CreateLightning();

        var lightning = _lightningObject.GetComponent<Lightning>();
        var pos = gameObject.transform.position;
        pos.y += LIGHTNING_HEIGHT;
        lightning.start = pos;
    }
}
