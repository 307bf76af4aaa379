/// <summary>
/// Titles a divider with the WORLD_TITLE text, the one-based world index and the localized name
/// when languageID is a world name; otherwise it shows only the localized name.
/// </summary>
public class WorldTitleRenderer : DividerRenderer
{
  public override void SetData(DataItem item)
  {
    int worldIndex = Singleton<WorldManager>.Instance.worldNames.IndexOf(divider.languageID);
    if (worldIndex >= 0)
    {
      _label.text =
        Singleton<LanguageManager>.Instance.GetById("WORLD_TITLE") +
        " " + (worldIndex + 1) +
        " : " + Singleton<LanguageManager>.Instance.GetById(divider.languageID);
    }
    else
    {
      _label.text = Singleton<LanguageManager>.Instance.GetById(divider.languageID);
    }
  }
}
