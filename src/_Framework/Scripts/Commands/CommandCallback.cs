/// <summary>
/// A callback that takes a single data argument of any type.
/// </summary>
public delegate void CommandCallback(object data);
