/// <summary>
/// Six const keys, WORLD_1 to WORLD_6, each with text equal to its field name.
/// </summary>
public class WorldName {
    public const string WORLD_1 = "WORLD_1";
    public const string WORLD_2 = "WORLD_2";
    public const string WORLD_3 = "WORLD_3";
    public const string WORLD_4 = "WORLD_4";
    public const string WORLD_5 = "WORLD_5";
    public const string WORLD_6 = "WORLD_6";
}
