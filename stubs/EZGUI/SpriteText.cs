// Stands in for EZ GUI's SpriteText (a text label with inline [#RRGGBB] colour tags).
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// A label: keeps its text, colour tags included, and its character size.
/// </summary>
public class SpriteText : MonoBehaviour
{
	static readonly Regex ColorTag = new Regex(@"\[#[0-9A-Fa-f]{6}\]");

	[SerializeField] string text = "";
	public float characterSize = 1f;

	public string Text
	{
		get { return text; }
		set { text = value ?? ""; }
	}

	/// <summary>
	/// Host-facing, not EZ GUI's API: the text without its colour tags, for printing the screen.
	/// </summary>
	public string PlainText { get { return ColorTag.Replace(text, ""); } }

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}
}
