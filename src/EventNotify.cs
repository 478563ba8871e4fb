/// <summary>
/// Callback taking an integer event ID and an object argument. Any struct passed as that object is
/// boxed, so it must be unboxed to its exact type.
/// </summary>
public delegate void EventNotify(int iEventID, object args);
