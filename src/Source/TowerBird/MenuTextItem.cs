/// <summary>
/// A menu entry holding fixed display text together with its item id.
/// </summary>
public class MenuTextItem : DataItem {
			
	private string _text;
			
	public MenuTextItem(string textIn, string idIn) : base(idIn) {
		_text = textIn;
	}

	public string text {
		get {
			return _text;
		}
	}
}
