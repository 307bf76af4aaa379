/// <summary>
/// Large enemy controller: base behaviour, with its own four animation clip names.
/// </summary>
public class EnemyLargeController : EnemyController
{
    protected override void _Init()
    {
        base._Init();
        _idleAnimationId = "EnemyLargeIdle";
        _castAnimationId = "EnemyLargeCast";
        _talkingAnimationId = "EnemyLargeTalking";
        _laughingAnimationId = "EnemyLargeLaughing";
    }
}
