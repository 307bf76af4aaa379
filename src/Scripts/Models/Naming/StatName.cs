/// <summary>
/// Holds stat key endings, each starting with an underscore and written in mixed case, such as
/// _MaxInGame, unlike the upper case keys elsewhere.
/// </summary>
public class StatName
{
    //Shared
    public const string _MAX_IN_GAME = "_MaxInGame";
    public const string _MAX_OVERALL = "_MaxOverall";
    public const string _TOTAL = "_Total";
    public const string _NEW_MAX_OVERALL = "_NewMaxOverall";
    public const string _COUNT = "_Count";
    public const string _END = "_End";
    public const string _FIRST_TIME = "_FirstTime";
    public const string _STARTED_AT_GAME = "_StartedAtGame";
}
