/// <summary>
/// Event whose payload is a VarData&lt;T&gt;; varData is null otherwise.
/// </summary>
public class VarEvent<T> : BaseEvent {
	public VarData<T> varData {
		get {
			return this.data as VarData<T>;
		}
	}

	public VarEvent(string eventTypeIn, VarData<T> dataIn) : base(eventTypeIn, dataIn) {}
}
