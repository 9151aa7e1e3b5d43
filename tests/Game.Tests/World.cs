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
		Launch();
	}

	/// <summary>Starts the game again on the save the last one left, as the example does with its prefs file.</summary>
	public static void Relaunch()
	{
		string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".prefs");
		try
		{
			Host.PrefsFile = file;
			PlayerPrefs.Save();
			Host.Reset();
			Services.Reset();
			Host.PrefsFile = file;
			Host.PrefsFile = null;
		}
		finally
		{
			System.IO.File.Delete(file);
		}
		Launch();
	}

	static void Launch()
	{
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

	/// <summary>What the game logs (Debug.Log writes to standard output) while the action runs.</summary>
	public static string Logged(System.Action action)
	{
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter stdout = System.Console.Out;
		System.Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			System.Console.SetOut(stdout);
		}
		return log.ToString();
	}

	/// <summary>The top popup as T, or null when the top is another kind or there is none.</summary>
	public static T Popup<T>() where T : GUIPopUp
	{
		return GUIPopUpLayer.Instance.GetTopPopup() as T;
	}

	/// <summary>From the menu to the pier (the first run's tutorial closed), state Throw.</summary>
	public static void StartRun()
	{
		Tap("btn_play");
		Wait(1);
		if (Popup<TutorialGUI>() != null)
			Tap("btn_ok");
		Wait(0.5f);
		Assert.Equal(GameMode.State.Throw, Gamelogic.GameMode.state);
	}
}
