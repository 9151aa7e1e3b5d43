// Stand-in for Unity's immediate-mode GUI (only HUDFPS uses it): nothing is drawn.
namespace UnityEngine
{
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
	}

	public class GUI
	{
		// Draws nothing and is never clicked.
		public static bool Button(Rect position, string text) { return false; }
	}
}
