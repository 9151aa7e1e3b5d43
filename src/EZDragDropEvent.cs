/// <summary>
/// Stages of a drag-and-drop gesture, from its start through cancellation or drop.
/// </summary>
public enum EZDragDropEvent {
	Begin,
	Update,
	DragEnter,
	DragExit,
	Cancelled,
	CancelDone,
	Dropped
}
