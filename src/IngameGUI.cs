/*
 * IngameGUI is a GUIBar that holds the in-game HUD reference and has an empty Init.
 */
using UnityEngine;

public class IngameGUI : GUIBar
{
	public HUD hud;

	public IngameGUI()
	{
	}

	public void Init()
	{
	}
}
