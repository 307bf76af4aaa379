/*
 * Wind enemy controller: it sets the same four clip names the base class starts with.
 */
using UnityEngine;

public class EnemyWindController : EnemyController
{
    protected override void _Init()
    {
        base._Init();
        _idleAnimationId = "EnemyWindIdle";
        _castAnimationId = "EnemyWindCast";
        _talkingAnimationId = "EnemyWindTalking";
        _laughingAnimationId = "EnemyWindLaughing";
    }
}
