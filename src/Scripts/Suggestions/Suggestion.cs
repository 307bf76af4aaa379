/// <summary>
/// Base suggestion, registered under id. The name, title and description texts are looked up as
/// _GetId() plus a suffix, and each is null when the LanguageManager lacks that id.
/// imageResourceName is the bare key and is not looked up here. A suggestion is available only when
/// every target is completed, and null targets count as available. Subclasses narrow availability
/// or change the text key through _IsAvailable and _GetId.
/// </summary>
public class Suggestion {
  public const string _NAME = "_SUGGESTION_NAME";
  public const string _TITLE = "_SUGGESTION_TITLE";
  public const string _DESCRIPTION = "_SUGGESTION_DESCRIPTION";
  public const string _RESOURCE_NAME = "_SUGGESTION_RESOURCE_NAME";
  private string _id;
  private ObjectiveTarget[] _targets;
  public Suggestion(string idIn, ObjectiveTarget[] targets) {
    _id = idIn;
    _targets = targets;
  }

  public string id {
    get { return _id; }
  }

  public string name {
    get { return _GetLang(_GetId() + _NAME); }
  }

  public string title {
    get { return _GetLang(_GetId() + _TITLE); }
  }

  public string description {
    get { return _GetLang(_GetId() + _DESCRIPTION); }
  }

  public string imageResourceName {
    get { return _GetId() + _RESOURCE_NAME; }
  }

  public bool available {
    get { return _IsAvailable(); }
  }

  private string _GetLang(string id) {
    if (Singleton<LanguageManager>.Instance.HasId(id)) {
      return Singleton<LanguageManager>.Instance.GetById(id);
    } 
    return null;
  }

  protected virtual bool _IsAvailable() {
    if (_targets != null) {
       foreach (ObjectiveTarget target in _targets) {
         if (!target.isCompleted) {
            return false;
         }
       }
    }
    return true;
  }

  protected virtual string _GetId() {
    return _id;
  }

}
