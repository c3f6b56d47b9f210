/// <summary>
/// Callback with one argument: animation end, tip dialog OK or cancel.
/// </summary>
public delegate void dicDelegate(object o);
