using UnityEngine;

// The primary structure containing all the information
// needed to manage a keyboard
public struct KEYBOARD_INFO {
	public TouchScreenKeyboardType type;

	public bool autoCorrect;
	public bool multiline;
	public bool secure;
	public bool alert;
	public bool hideInput;

	/// <summary>
	/// Position at which input is inserted.
	/// </summary>
	public int insert;
}
