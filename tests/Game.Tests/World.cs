using UnityEngine;
using Xunit;

// The tests share the game's static singletons: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh world for each test: the example's scene, driven as a player drives it.</summary>
public static class World
{
	public static void Start()
	{
		Host.Reset();
		Services.Reset();
		Random.seed = 7;
		Scene.Build();
		Host.Step(Program.FrameStep);
	}

	public static void Tap(string name)
	{
		Assert.True(Program.Send(name, POINTER_INFO.INPUT_EVENT.PRESS, POINTER_INFO.INPUT_EVENT.TAP), "no active control " + name);
	}

	public static void Key(KeyCode key)
	{
		Assert.True(Program.Run("key", key.ToString()));
	}

	public static void Wait(float seconds)
	{
		Program.Wait(seconds);
	}

	public static T Popup<T>() where T : GUIPopUp
	{
		GUIPopUp top = GUIPopUpLayer.Instance.GetTopPopup();
		return top as T;
	}
}
