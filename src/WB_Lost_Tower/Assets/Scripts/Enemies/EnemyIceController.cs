/// <summary>
/// Ice enemy controller: base behaviour, with its own four animation clip names.
/// </summary>
public class EnemyIceController : EnemyController
{
    protected override void _Init()
    {
        base._Init();
        _idleAnimationId = "EnemyIceIdle";
        _castAnimationId = "EnemyIceCast";
        _talkingAnimationId = "EnemyIceTalking";
        _laughingAnimationId = "EnemyIceLaughing";
    }
}
