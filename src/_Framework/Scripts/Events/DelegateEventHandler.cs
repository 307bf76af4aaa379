/// <summary>
/// A handler that takes a BaseEvent; UIButtonDelegate raises its clicks through it.
/// </summary>
public delegate void DelegateEventHandler(BaseEvent evt);
