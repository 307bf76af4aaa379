/// <summary>
/// Small enemy controller: base behaviour, with its own four animation clip names.
/// </summary>
public class EnemySmallController : EnemyController
{
    protected override void _Init()
    {
        base._Init();
        _idleAnimationId = "EnemySmallIdle";
        _castAnimationId = "EnemySmallCast";
        _talkingAnimationId = "EnemySmallTalking";
        _laughingAnimationId = "EnemySmallLaughing";
    }
}
