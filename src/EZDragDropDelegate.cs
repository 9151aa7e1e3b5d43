/// <summary>
/// Callback type for drag-and-drop notifications, receiving one parameter object per event.
/// </summary>
public delegate void EZDragDropDelegate(EZDragDropParams parms);
