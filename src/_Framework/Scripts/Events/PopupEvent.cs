/// <summary>
/// Event type names for opening, closing and prompting popups; the values match the field names,
/// except that YES and NO map to "PROMPT_YES" and "PROMPT_NO".
/// </summary>
public class PopupEvent : BaseEvent {
	public static string REQUEST_OPEN = "REQUEST_OPEN";
	public static string CLOSE_TOP_POPUP = "CLOSE_TOP_POPUP";
	public static string OPEN = "OPEN";
	public static string CLOSED = "CLOSED";
	public static string CLOSE = "CLOSE";
	public static string OPEN_PROMPT = "OPEN_PROMPT"; // data is string id
	public static string YES = "PROMPT_YES";
	public static string NO = "PROMPT_NO";
	public static string POPUP_OPENED = "POPUP_OPENED";

	public PopupEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn) {}
}
