using UnityEngine;

/// <summary>
/// Base of the bar panels that GUIBarLayer shows (MainMenuGUI, IngameGUI). IngameTheme derives
/// from it too, though it is scenery, so it adds nothing: no members and no Unity messages.
/// </summary>
public class GUIBar : MonoBehaviour {
	public GUIBar()
	{
	}
}
