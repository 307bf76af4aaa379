/// <summary>
/// Event with the single ANIMATION type name plus optional data.
/// </summary>
public class CharacterEvent : BaseEvent
{
	static public string ANIMATION = "ANIMATION";
	
	public CharacterEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn)
	{
	}
}
