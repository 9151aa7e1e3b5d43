/// <summary>
/// Callback that receives the UI object whose value changed.
/// </summary>
public delegate void EZValueChangedDelegate(IUIObject obj);
