/// <summary>
/// Event type names for the start, success, failure and cancellation of purchases and for restoring
/// purchases; each value equals its field name, and the payload is optional.
/// </summary>
public class InAppPurchaseEvent : BaseEvent {
	public static string PURCHASE_STARTED = "PURCHASE_STARTED";
	public static string PURCHASE_SUCCESS = "PURCHASE_SUCCESS";
	public static string PURCHASE_FAILED = "PURCHASE_FAILED";
	public static string PURCHASE_CANCELLED = "PURCHASE_CANCELLED";
	public static string RESTORE_PURCHASES_STARTED = "RESTORE_PURCHASES_STARTED";
	public static string RESTORE_PURCHASES_SUCCESS = "RESTORE_PURCHASES_SUCCESS";
	public static string RESTORE_PURCHASES_FAILED = "RESTORE_PURCHASES_FAILED";

	public InAppPurchaseEvent(string eventTypeIn, object dataIn = null) : base(eventTypeIn, dataIn) {}
}
