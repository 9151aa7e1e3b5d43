/*
 * Plays runs to their end through RunTests's helpers and checks the result screen and what is
 * saved: cash from distance and stars, records, mystery-box rewards and a second chance. Boxes are
 * collected by feeding the frog collisions with the theme's first box and opened one popup at a
 * time, with UnityEngine.Random.seed set before collecting so the rewards are known.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
	static Frog Frog { get { return RunTests.Frog; } }
	static GameMode Mode { get { return RunTests.Mode; } }

	/// <summary>Boxes picked up in flight, one a frame.</summary>
	static void Collect(int boxes)
	{
		for (int i = 0; i < boxes; i++)
		{
			// The same first box is fed each time, with 0.01 s waited between pickups.
			Frog.HandleObjectCollide(RunTests.Theme.MysteryBoxList[0].gameObject);
			World.Wait(0.01f);
		}
		Assert.Equal(boxes, Mode.mysteryBoxCollected);
	}

	static void Open(string reward)
	{
		MysteryBoxGUI box = RunTests.Await<MysteryBoxGUI>();
		World.Tap("btn_base_icon");
		Assert.Equal(reward, box.lbl_description.Text);
		World.Tap("btn_ok");
		// Done once the top popup is no longer this box, so the next box popup or the result may
		// follow.
		Assert.True(RunTests.Until(() => !ReferenceEquals(World.Popup<MysteryBoxGUI>(), box)));
	}

	[Fact]
	public void ASunkRunShowsItsResultPaysDistanceAndStarsAndKeepsTheRecords()
	{
		RunTests.Veteran();
		Gamelogic.Me.saveData.BestDistance = 1000;
		RunTests.Throw();
		EndGameGUI result = RunTests.Await<EndGameGUI>();
		Assert.Equal(GameMode.State.Sink, Mode.state);
		float distance = Frog.GetDistance();
		int stars = Mode.starsCollected;
		// Pay is distance / 5 plus 2 a star, floored: 512.7 m and 4 stars give floor(102.54 + 8) =
		// 110.
		float cash = Mathf.Floor(distance / 5 + stars * 2);
		Assert.Equal(cash, PlayerPrefs.GetFloat("FS_userparam_cash"));
		Assert.Equal(1000f, PlayerPrefs.GetFloat("FS_userparam_bestDistance"));
		Assert.Equal(stars, PlayerPrefs.GetInt("FS_userparam_mostStars"));
		Assert.EndsWith("+" + cash, result.lbl_cash.Text);
		Assert.EndsWith(Smile.NBSP + (int)distance + " m", result.lbl_distance.Text);
		Assert.EndsWith(Smile.FONT_COLOR_ENDGAME_BEST + stars + " New best!", result.lbl_stars.Text);
	}

	[Fact]
	public void ContinueFromTheResultGoesThroughTheShopToANewRun()
	{
		RunTests.Veteran();
		RunTests.Throw();
		RunTests.Await<EndGameGUI>();
		GameMode run = Mode;
		World.Tap("btn_continue");
		RunTests.Await<UpgradeGUI>();
		World.Tap("btn_continue");
		RunTests.AssertNewRun(run);
	}

	[Fact]
	public void OpenedBoxesGrantCoinsForThisRunAndPowerAndStarsForTheNext()
	{
		RunTests.Veteran();
		Gamelogic.Me.saveData.GameCenter_OpenMysterBox = 18;
		RunTests.Throw();
		// This seed's boxes hold 50 coins, extra throwing power and double stars.
		UnityEngine.Random.seed = 458;
		Collect(3);
		Open("+50");
		Open("Extra throwing power next time");
		Open("Double stars next time");
		RunTests.Await<EndGameGUI>();
		// The +50 from the box is paid with this run's result; its flag is back to 0, while power
		// and double stars stay saved for the next run.
		Assert.Equal(Mathf.Floor(Frog.GetDistance() / 5 + Mode.starsCollected * 2 + 50), PlayerPrefs.GetFloat("FS_userparam_cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("FS_userparam_mb_extra_coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("FS_userparam_mb_extra_throwing_power"));
		Assert.Equal(1, PlayerPrefs.GetInt("FS_userparam_mb_double_stars"));
		Assert.Equal(20, PlayerPrefs.GetInt("FS_userparam_gc_open_mysterybox"));
		Assert.Single(HeyzapLib.UnlockedAchievements, a => a == "hYc");
	}

	[Fact]
	public void ASecondChanceThrowsTheFrogAgainAndTheRunEndsLater()
	{
		RunTests.Veteran();
		RunTests.Throw();
		// This seed's box holds a second chance.
		UnityEngine.Random.seed = 2;
		Collect(1);
		Open("Second Chance!");
		Assert.True(RunTests.Until(() => Mode.state == GameMode.State.Fly));
		Assert.Equal(0, Mode.mysteryBoxCollected);
		// The second chance is used at once: its flag is 0 and the box count starts over.
		Assert.Equal(0, PlayerPrefs.GetInt("FS_userparam_mb_second_chance"));
		float distance = Frog.GetDistance();
		RunTests.Await<EndGameGUI>();
		Assert.True(Frog.GetDistance() > distance);
	}
}
