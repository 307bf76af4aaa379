/// <summary>
/// String keys for the named colours stored in each colour level. Each constant's value is spelled
/// exactly like its own name.
/// </summary>
public class ColorName
{
	public const string BACKGROUND_BOTTOM = "BACKGROUND_BOTTOM";
	public const string BACKGROUND_TOP = "BACKGROUND_TOP";
	public const string CLOUD_FRONT = "CLOUD_FRONT";
	public const string CLOUD_BACK = "CLOUD_BACK";
	public const string BRICK_BEAM = "BRICK_BEAM";
	public const string CHECKPOINT = "CHECKPOINT";
	public const string SUNRAYS = "SUNRAYS";
	public const string FRIEND_SCORES = "FRIEND_SCORES";
}
