/// <summary>
/// Skips state-driven moves during an active tutorial when ignoreInTutorials is set, and blocks
/// Move outside tutorials when onlyInTutorial is set.
/// </summary>
public class TutorialStateChangeMovement : StateChangeMovement
{
    public bool ignoreInTutorials;
    public bool onlyInTutorial;

    protected override void _MoveForState(string stateName)
    {
        if(Singleton<TutorialsManager>.Instance.hasActiveTutorial && ignoreInTutorials)
            return;

        base._MoveForState(stateName);
    }

    public override void Move(bool instant = false)
    {
        if(onlyInTutorial && !Singleton<TutorialsManager>.Instance.hasActiveTutorial)
            return;

        base.Move(instant);
    }
}
