// Stands in for EZ GUI's input types: POINTER_INFO, IUIObject, IEZDragDrop, EZDragDropParams, IKeyFocusable.
using UnityEngine;

/// <summary>
/// One pointer event delivered to a control.
/// </summary>
public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }

	public INPUT_EVENT evt;
	public IUIObject targetObj;
	public Vector3 devicePos;
}

/// <summary>
/// An object that can carry drag-and-drop data.
/// </summary>
public interface IEZDragDrop
{
	object Data { get; set; }
}

/// <summary>
/// A control that takes pointer input.
/// </summary>
public interface IUIObject : IEZDragDrop
{
	/// <summary>
	/// Project modification: true while the control is not DISABLED.
	/// </summary>
	bool IsReleaseEnabled { get; }
}

/// <summary>
/// Parameters of a drag-and-drop event.
/// </summary>
public struct EZDragDropParams
{
}

/// <summary>
/// A control that can take keyboard focus.
/// </summary>
public interface IKeyFocusable
{
}
