/// <summary>
/// A runnable command that exposes result and error callback events.
/// </summary>
public interface ICommand {
	event CommandCallback resultCallback;
	event CommandCallback errorCallback;

	void Execute();
}
