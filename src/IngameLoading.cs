/*
 * IngameLoading is a GUIPopUp with an empty constructor and an empty Init.
 */
using UnityEngine;

public class IngameLoading : GUIPopUp
{
	public IngameLoading()
	{
	}

	public void Init()
	{
	}
}
