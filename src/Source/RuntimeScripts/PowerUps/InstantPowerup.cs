/// <summary>
/// Power-up whose Execute always reports success, ignoring what _Execute returns.
/// </summary>
public class InstantPowerUp : PowerUp
{

	public InstantPowerUp(string id) : base(id)
    {
        _instant = true;
	}

    public override bool Execute()
    {
        _Execute();
        return true;
    }
}
