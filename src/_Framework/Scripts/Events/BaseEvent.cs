/// <summary>
/// An event with a string type and optional payload; calling Consume marks it so EventManager stops
/// passing it to further handlers.
/// </summary>
public class BaseEvent {
	private string _eventType;
	public string type {
		get {
			return this._eventType;
		}
	}
	
	private object _data;
	public object data {
		get {
			return this._data;
		}
	}

	private bool _consumed;
	public bool consumed {
		get {
			return this._consumed;
		}
	}

	public BaseEvent(string eventTypeIn, object dataIn = null) {
		this._eventType = eventTypeIn;
		this._data = dataIn;
	}

	public void Consume() {
		this._consumed = true;
	}
}
