/*
 * Speed-up enemy controller: base behaviour, with its own idle, cast, talking and laughing clip
 * names.
 */
using UnityEngine;

public class EnemySpeedUpController : EnemyController
{
    protected override void _Init()
    {
        base._Init();
        _idleAnimationId = "EnemySpeedUpIdle";
        _castAnimationId = "EnemySpeedUpCast";
        _talkingAnimationId = "EnemySpeedUpTalking";
        _laughingAnimationId = "EnemySpeedUpLaughing";
    }
}
