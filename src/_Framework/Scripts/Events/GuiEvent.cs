/// <summary>
/// Event carrying a type and payload; CLICK names a click event.
/// </summary>
public class GuiEvent : BaseEvent {
	public static string CLICK = "CLICK";

	public GuiEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn) {}
}
