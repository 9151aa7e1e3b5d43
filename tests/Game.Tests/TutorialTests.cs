/*
 * Checks that tutorials appear at their moments, stop time while open, are recorded in prefs and
 * never show twice. Show starts a tutorial through the system's coroutine and waits 1.5 s for its
 * popup to appear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void TheBasicTutorialFreezesTheFirstRunAndIsNotShownAgain()
	{
		World.Start();
		World.Tap("btn_play");
		World.Wait(1.5f);

		Assert.NotNull(World.Popup<TutorialGUI>());
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("FS_tutorial_showed_basic"));
		World.Tap("btn_ok");
		Assert.Equal(1f, Time.timeScale);
		World.Wait(0.5f);
		Assert.Null(World.Popup<GUIPopUp>());

		// Escape pauses the run, then the main menu and Play start a second run, which opens
		// without the tutorial.
		World.Key(KeyCode.Escape);
		World.Wait(1);
		World.Tap("btn_mainmenu");
		World.Wait(1);
		World.Tap("btn_play");
		World.Wait(1.5f);
		Assert.Null(World.Popup<GUIPopUp>());
		Assert.Equal(GameMode.State.Throw, Gamelogic.GameMode.state);
	}

	[Fact]
	public void TheJetpackTutorialFollowsTheFirstThrowWithAJetpack()
	{
		World.Start();
		Gamelogic.Me.saveData.Cash = 800;
		Assert.True(Gamelogic.Me.DoUpgrade(Upgrade.Type.Jetpack));
		World.StartRun();

		World.Tap("btn_start");
		World.Wait(3);

		Assert.NotNull(World.Popup<TutorialGUI>());
		Assert.Equal(0f, Time.timeScale);
		// Only the jetpack tutorial is recorded, not the surf one.
		Assert.Equal(1, PlayerPrefs.GetInt("FS_tutorial_showed_jetpack"));
		Assert.Equal(0, PlayerPrefs.GetInt("FS_tutorial_showed_surf"));
	}

	[Fact]
	public void EachTutorialIsShownOnceWithItsPicture()
	{
		World.Start();
		World.StartRun();

		foreach ((TutorialSystem.eType type, string picture) in new[] { (TutorialSystem.eType.jetpack, "ps_tutorial_2"), (TutorialSystem.eType.surf, "ps_tutorial_3"), (TutorialSystem.eType.lava, "ps_tutorial_4") })
		{
			Show(type);
			TutorialGUI tutorial = World.Popup<TutorialGUI>();
			Assert.Equal(picture, new[] { tutorial.ps_tutorial_1, tutorial.ps_tutorial_2, tutorial.ps_tutorial_3, tutorial.ps_tutorial_4 }.Single(p => p.gameObject.activeSelf).name);
			// The pref key ends with the enum value's name.
			Assert.Equal(1, PlayerPrefs.GetInt("FS_tutorial_showed_" + type));
			World.Tap("btn_ok");
			World.Wait(0.5f);
			Show(type);
			Assert.Null(World.Popup<GUIPopUp>());
		}
		Assert.Equal(1f, Time.timeScale);
	}

	static void Show(TutorialSystem.eType type)
	{
		Gamelogic.Instance.StartCoroutine(TutorialSystem.Instance.ShowTutorial(type));
		World.Wait(1.5f);
	}
}
