/// <summary>
/// Completed when WorldManager reports the named world as unlocked. It is checked on request, with
/// no event listeners.
/// </summary>
public class ObjectiveWorldUnlocked : ObjectiveTarget
{
	private string _worldName;

	public ObjectiveWorldUnlocked(string worldNameIn, string replaceTextIn = null) : base(replaceTextIn)
	{
		_worldName = worldNameIn;
	}

	protected override bool _GetIsCompleted()
	{
		return Singleton<WorldManager>.Instance.GetWorldByName(_worldName).unlocked;
	}
}
