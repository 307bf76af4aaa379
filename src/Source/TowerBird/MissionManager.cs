/// <summary>
/// A menu data item that names a mission's variable; its id defaults to ActiveMission.
/// </summary>
public class ActiveMission : MenuDataItem
{
	private string _varName;
	
	public ActiveMission(string varNameIn, string idIn = "ActiveMission") : base (idIn)
	{
		_varName = varNameIn;
	}
	
	public string varName {
		get { return _varName; }
	}
}
