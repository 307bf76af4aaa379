/// <summary>
/// Something that can be told to clean up after itself by calling Cleanup.
/// </summary>
public interface ICleanup {
	void Cleanup();
}
