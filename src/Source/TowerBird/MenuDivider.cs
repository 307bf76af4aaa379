/// <summary>
/// A menu entry that holds a language ID for its label alongside its item id.
/// </summary>
public class MenuDivider : DataItem {
	
	private string _languageID;
	
	public MenuDivider(string languageIDIn, string idIn) : base(idIn) {
		_languageID = languageIDIn;
	}

	public string languageID {
		get {
			return _languageID;
		}
	}
}
