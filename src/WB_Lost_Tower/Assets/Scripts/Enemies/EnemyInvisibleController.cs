/// <summary>
/// Invisible enemy controller: base behaviour, with its own idle, cast, talking and laughing clips.
/// </summary>
public class EnemyInvisibleController : EnemyController
{
    protected override void _Init()
    {
        base._Init();
        _idleAnimationId = "EnemyInvisibleIdle";
        _castAnimationId = "EnemyInvisibleCast";
        _talkingAnimationId = "EnemyInvisibleTalking";
        _laughingAnimationId = "EnemyInvisibleLaughing";
    }
}
