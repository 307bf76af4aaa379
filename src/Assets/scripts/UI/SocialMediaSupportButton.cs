/// <summary>
/// Sets the picked boolean var to true if it is still false, then runs the inherited web-page
/// click.
/// </summary>
public class SocialMediaSupportButton : OpenWebPageButton
{
  protected override void OnClick()
  {
    bool _value = Singleton<VarManager>.Instance.GetVar<bool>(varPicker.selected);
    if (_value == false)
    {
      Singleton<VarManager>.Instance.SetVar<bool>(varPicker.selected, true);
    }

    base.OnClick();
  }
}
