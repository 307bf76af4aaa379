/// <summary>
/// Command whose execution initializes the RatingsManager instance held by Singleton.
/// </summary>
public class InitRatingsCommand : AbstractCommand {

    public InitRatingsCommand() : base(null, null) { }

    override public void Execute() {
        Singleton<RatingsManager>.Instance.Init();
    }
}
