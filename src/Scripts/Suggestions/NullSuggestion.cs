/// <summary>
/// Always available; SuggestionManager never opens a popup for it.
/// </summary>
public class NullSuggestion : Suggestion {
  public NullSuggestion(string idIn) : base(idIn, null) {}
  protected override bool _IsAvailable() {
    return true;
  }
}
