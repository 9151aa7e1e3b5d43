/*
 * Drives whole runs of the game frame by frame, as a player would, and then checks the state,
 * prefs and HUD. Tests put a run on the pier in state Throw through Veteran or World.StartRun, and
 * Throw then taps start and waits for flight. Until steps the host in fixed frames until a
 * condition holds or its time runs out. FlyOnMines builds on Until and keeps the frog airborne by
 * colliding it with a mine whenever it drops below zero. OpenBoxes works through the result flow's
 * box popups and adds up their coins.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>
	/// These getters are evaluated on every read, so after a retry or relaunch they return the new
	/// run's objects rather than stale ones.
	/// </summary>
	internal static Frog Frog { get { return Gamelogic.Instance.Froggy; } }
	internal static GameMode Mode { get { return Gamelogic.GameMode; } }
	internal static IngameTheme Theme { get { return Gamelogic.GameMode.GetCurrentTheme(); } }

	/// <summary>A returning player (11 jumps, tutorials seen) who bought these upgrades: menu, shop, pier.</summary>
	internal static void Veteran(params Upgrade.Type[] bought)
	{
		World.Start();
		// A nonzero jump count makes Play open the shop first, as ShopTests.OpenShop relies on.
		// That is why the flow below needs btn_continue to reach the pier.
		Gamelogic.Me.saveData.JumpAttempts = 11;
		// Every tutorial is marked as shown, so none of them opens and freezes time in the middle
		// of the run.
		foreach (Tutorial tutorial in Tutorial.Tutorials)
			tutorial.IsShowed = true;
		foreach (Upgrade.Type type in bought)
		{
			// Both the live upgrade and the save get level 1, so the purchase holds whether the
			// game reads the in-memory table or the saved prefs.
			Gamelogic.Me.upgrades[type].Level = 1;
			Gamelogic.Me.saveData.SaveUpgrade(type, 1);
		}
		// Play, then Continue, walks from the menu to the shop to the pier. The waits let each
		// popup transition finish before the next tap.
		World.Tap("btn_play");
		World.Wait(0.5f);
		World.Tap("btn_continue");
		World.Wait(1);
		Assert.Equal(GameMode.State.Throw, Mode.state);
	}

	internal static void Throw()
	{
		// Directly after this tap the state is still Throw. The 1.3 s wait lets the throw end with
		// the frog in flight.
		World.Tap("btn_start");
		World.Wait(1.3f);
		Assert.Equal(GameMode.State.Fly, Mode.state);
	}

	/// <summary>Runs frames until done, for at most that many seconds of frames.</summary>
	internal static bool Until(Func<bool> done, float seconds = 60)
	{
		// done is checked before each frame, so a condition that already holds costs no frames.
		// Time advances in whole frame steps, so with a step of 1/50 s and 60 seconds at most 3000
		// frames run.
		for (float t = 0; t < seconds && !done(); t += Program.FrameStep)
			Host.Step(Program.FrameStep);
		// Checked once more after the loop, so a condition that first holds on the last allowed
		// frame still counts as met.
		return done();
	}

	internal static T Await<T>() where T : GUIPopUp
	{
		// If the popup never appears, the failure message names the missing popup type.
		Assert.True(Until(() => World.Popup<T>() != null), "no " + typeof(T).Name);
		return World.Popup<T>();
	}

	/// <summary>Opens every box the result flow offers until the result shows; returns the coins they held.</summary>
	internal static int OpenBoxes()
	{
		int coins = 0;
		while (true)
		{
			// Each pass waits for either a box or the end screen to be on top. When no box is on
			// top, the result has shown and the total is returned.
			Assert.True(Until(() => World.Popup<MysteryBoxGUI>() != null || World.Popup<EndGameGUI>() != null));
			MysteryBoxGUI box = World.Popup<MysteryBoxGUI>();
			if (box == null)
				return coins;
			// Opening the box fills its description. Only text starting with "+" counts as coins:
			// "+150" adds 150, and any other reward adds nothing.
			World.Tap("btn_base_icon");
			if (box.lbl_description.Text.StartsWith("+"))
				coins += int.Parse(box.lbl_description.Text.Substring(1));
			World.Tap("btn_ok");
			// The loop waits until the top popup is no longer this same box object. Otherwise the
			// next pass could count one box twice, even when another box follows right after it.
			Assert.True(Until(() => !ReferenceEquals(World.Popup<MysteryBoxGUI>(), box)));
		}
	}

	static string Grade()
	{
		// The newest grade is taken to be the last child of the splash whose name ends in
		// "(Clone)". It is null until a graded splash has spawned one.
		return Theme.WaterSplash.transform.Cast<Transform>().Select(t => t.name).LastOrDefault(n => n.EndsWith("(Clone)"));
	}

	/// <summary>Flies on, hitting a mine whenever the frog falls low.</summary>
	static bool FlyOnMines(Func<bool> done)
	{
		float y = Frog.transform.position.y;
		// The lambda captures y and updates it each frame, so last holds the height from the
		// previous frame. A mine is hit only when the frog is below zero and still dropping: -5 to
		// -8 triggers it, -8 to -6 does not. The limit is 400 seconds of frames because these
		// flights are long.
		return Until(() =>
		{
			float last = y;
			y = Frog.transform.position.y;
			if (y < 0 && y < last)
				Frog.HandleObjectCollide(Theme.OnWaterHelperIngameObjectList_mines[0].gameObject);
			return done();
		}, 400);
	}

	[Fact]
	public void ThrowLaunchesTheFrogAndSpendsOneUseOfEachBoxBonus()
	{
		World.Start();
		// One extra-power box and two double-star boxes are set, so the spending of one throw
		// shows as 1 to 0 and 2 to 1.
		Gamelogic.Me.saveData.Mysterybox_ExtraThrowingPower = 1;
		Gamelogic.Me.saveData.Mysterybox_DoubleStars = 2;
		World.StartRun();
		World.Tap("btn_start");
		Assert.Equal(GameMode.State.Throw, Mode.state);
		World.Wait(1.3f);
		Assert.Equal(GameMode.State.Fly, Mode.state);
		// Launching also counts as one jump attempt in prefs.
		Assert.Equal(1, PlayerPrefs.GetInt("FS_userparam_jumpAttempts"));
		Assert.Equal(0, PlayerPrefs.GetInt("FS_userparam_mb_extra_throwing_power"));
		Assert.Equal(1, PlayerPrefs.GetInt("FS_userparam_mb_double_stars"));
	}

	[Fact]
	public void TheFrogBouncesOnTheWaterTapsAreGradedAndTheCameraFollows()
	{
		Veteran(Upgrade.Type.SlamMeter);
		Throw();
		Assert.True(Until(() => Grade() != null));
		// The first bounce is taken without any tap, and it is graded bad.
		Assert.Equal("ps_bad(Clone)", Grade());
		Assert.True(Until(() => Frog.transform.position.y > 0));
		// The tap is made once the frog is deep under the water line. The grade asserted
		// afterwards shows that this timing counts as perfect.
		Assert.True(Until(() => Frog.transform.position.y < -100));
		World.Tap("btn_bgr");
		Assert.True(Until(() => Frog.transform.position.y > 0));
		Assert.Equal(GameMode.State.Fly, Mode.state);
		Assert.Equal("ps_perfect(Clone)", Grade());
		// The camera leads the frog by between zero and one screen width.
		Assert.InRange(Camera.main.transform.position.x - Frog.transform.position.x, 0, GfxSettings.Instance().GetScreenWidth());
		// With the slam meter bought, the good tap fills it, and it drains again.
		float slam = Mode.hud.pb_slam.Value;
		Assert.True(slam > 0);
		World.Wait(1);
		// The lower bound of 0.001 shows the meter drained but did not empty within one second.
		Assert.InRange(Mode.hud.pb_slam.Value, 0.001f, slam - 0.01f);
	}

	[Fact]
	public void PickupsCountStarsAndBoxesOneHitAFrameAndTheMagnetLastsItsTime()
	{
		Veteran();
		Throw();
		int stars = Mode.starsCollected;
		// The collision is passed straight to the frog's handler instead of waiting for the frog
		// to reach the star.
		Frog.HandleObjectCollide(Theme.StarList[0].gameObject);
		Assert.Equal(stars + 1, Mode.starsCollected);
		// The next frame takes a hit again.
		World.Wait(0.01f);
		Frog.HandleObjectCollide(Theme.MysteryBoxList[0].gameObject);
		// Both boxes are hit in the same frame, but only the first counts. This is why the frame
		// before was stepped.
		Frog.HandleObjectCollide(Theme.MysteryBoxList[1].gameObject);
		Assert.Equal(1, Mode.mysteryBoxCollected);
		World.Wait(0.01f);
		Frog.HandleObjectCollide(Theme.PowerupList[0].gameObject);
		Assert.True(Frog.magnet.gameObject.activeSelf);
		// Together with the wait below, this brackets the magnet's duration from its upgrade
		// value: active 0.2 s before the end, gone 0.2 s after.
		World.Wait(Gamelogic.Me.upgrades[Upgrade.Type.MagnetTime].Value - 0.2f);
		Assert.True(Frog.magnet.gameObject.activeSelf);
		World.Wait(0.4f);
		Assert.Equal(GameMode.State.Fly, Mode.state);
		Assert.False(Frog.magnet.gameObject.activeSelf);
	}

	[Fact]
	public void AnObjectIsHitWhereTheRadiiMeetAndStartsAfreshWhenSpawnedAgain()
	{
		Veteran();
		Throw();
		// A star (radius 40) 100 from the frog (radius about 70.7) is hit.
		Time.timeScale = 0;
		// An invisible star is chosen, so Create spawns a fresh star rather than one already in
		// play.
		IngameMovingObject star = Theme.StarList.First(s => !s.isVisible);
		star.Create(0f);
		// The gap of 100 is within 40 + 70.7 = 110.7, so the two radii overlap.
		star.transform.position = Frog.transform.position + new Vector3(100, 0, 0);
		int stars = Mode.starsCollected;
		World.Wait(0.01f);
		Assert.Equal(stars + 1, Mode.starsCollected);
		Time.timeScale = 1;

		// A falling object spawned again falls from rest, as it did the first time.
		IngameMovingObject cloud = Theme.CloudList[0];
		cloud.isAffectedByGravity = true;
		// fall returns the change in height over one 0.01 s step. Zero means the cloud is at rest.
		Func<float> fall = () => { float y = cloud.transform.position.y; World.Wait(0.01f); return cloud.transform.position.y - y; };
		cloud.Create(0.1f, 0f, 1000f);
		Assert.Equal(0f, fall());
		World.Wait(1);
		Assert.True(fall() < 0);
		// The second Create follows a second of falling. It must reset the speed built up in that
		// time, so the first step is zero again.
		cloud.Create(0.1f, 0f, 1000f);
		Assert.Equal(0f, fall());
	}

	[Fact]
	public void WithNoLavaStoneFreeTheSeaFliesOnToItsEnd()
	{
		Veteran();
		Throw();
		// With the lava stone list empty, the flight must still reach 1600 with no exception
		// written to the log.
		Theme.LavaStoneList.Clear();
		string log = World.Logged(() => Assert.True(FlyOnMines(() => Frog.GetDistance() > 1600)));
		Assert.DoesNotContain("Exception", log);
	}

	[Fact]
	public void TheJetpackSpeedsTheFrogUpWhileHeldUntilItsTimeIsUsed()
	{
		Veteran(Upgrade.Type.Jetpack);
		Throw();
		float speed = Frog.GetSpeed();
		// Press and release go as separate input events, so the button stays held between them.
		Assert.True(Program.Run("press", "btn_jetpack"));
		World.Wait(0.5f);
		Assert.True(Frog.GetSpeed() > speed);
		Assert.True(Program.Run("release", "btn_jetpack"));
		float used = Frog.GetJetpackUseTime();
		World.Wait(0.5f);
		// While the button is released, the recorded use time stays the same.
		Assert.Equal(used, Frog.GetJetpackUseTime());
		Assert.True(Program.Run("press", "btn_jetpack"));
		World.Wait(2);
		Assert.False(Frog.HasMoreJetpack());
		// Holding the button for two more seconds ends the jetpack at about 1.5 to 1.6 s of total
		// use, and the button hides.
		Assert.InRange(Frog.GetJetpackUseTime(), 1.5f, 1.6f);
		Assert.False(Mode.hud.btn_jetpack.gameObject.activeSelf);
	}

	[Fact]
	public void SurfUsesOneBoardAndRidesTheWater()
	{
		Veteran(Upgrade.Type.Surf);
		Throw();
		// The bought Surf upgrade gives one board at the start of the run, and using it spends
		// that board.
		Assert.Equal(1, Mode.surfCollected);
		World.Tap("btn_surf");
		Assert.Equal(GameMode.State.Surf, Mode.state);
		Assert.Equal(0, Mode.surfCollected);
		float distance = Frog.GetDistance();
		World.Wait(3);
		Assert.Equal(GameMode.State.Surf, Mode.state);
		// The frog covers more than 30 units of distance in three seconds of surfing.
		Assert.True(Frog.GetDistance() > distance + 30);
		Assert.False(Mode.hud.btn_surf.gameObject.activeSelf);
		// An obstacle on the water ends the surf (well before the theme change at 1970 would).
		Assert.True(Until(() => Mode.state != GameMode.State.Surf));
		Assert.Equal(GameMode.State.Fly, Mode.state);
		Assert.True(Frog.GetDistance() < 1970);
		Assert.Contains(Theme.OnWaterEnemyIngameObjectList, enemy => enemy.isVisible);
	}

	static GameObject Floating(IngameObject.Type type)
	{
		// Helpers are searched first, then enemies. First throws if the theme holds no floating
		// object of that type.
		return Theme.OnWaterHelperIngameObjectList_others.Concat(Theme.OnWaterEnemyIngameObjectList)
			.First(o => o.GetComponent<IngameObject>().type == type).gameObject;
	}

	[Fact]
	public void InFlightABeachballSpeedsTheFrogUpAndAnObstacleSlowsIt()
	{
		Veteran();
		Throw();
		float speed = Frog.GetSpeed();
		Frog.HandleObjectCollide(Floating(IngameObject.Type.beachball));
		World.Wait(0.01f);
		// After the ball the frog is more than 10% faster, and the prefs counter records the jump
		// onto the ball.
		Assert.True(Frog.GetSpeed() > speed * 1.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("FS_userparam_gc_jump_on_ball"));
		speed = Frog.GetSpeed();
		Frog.HandleObjectCollide(Floating(IngameObject.Type.yacht));
		World.Wait(0.01f);
		// After the yacht the frog is more than 10% slower, yet it is still flying.
		Assert.True(Frog.GetSpeed() < speed * 0.9f);
		Assert.Equal(GameMode.State.Fly, Mode.state);
	}

	[Fact]
	public void Every2000TheThemeChangesWithSlowMotionAndTheResultPays500Each()
	{
		Veteran(Upgrade.Type.LavaResist);
		Throw();
		// The first leg flies until the theme becomes mountain.
		Assert.True(FlyOnMines(() => Theme.Type == IngameTheme.eIngameThemeType.mountain));
		Assert.True(Frog.GetDistance() > 2000);
		// One achievement id is unlocked at the first theme change, and the second id only at the
		// next change.
		Assert.Contains("hYz", HeyzapLib.UnlockedAchievements);
		Assert.DoesNotContain("hYK", HeyzapLib.UnlockedAchievements);
		// Time slows for a moment at 2028-2030, past the swap of the themes.
		bool slowed = false;
		// slowed is or-ed every frame, so a slow-motion moment lasting only a frame or two is not
		// missed.
		Assert.True(FlyOnMines(() => { slowed |= Time.timeScale == 0.15f; return Theme.Type == IngameTheme.eIngameThemeType.sea; }));
		Assert.True(slowed);
		Assert.Contains("hYK", HeyzapLib.UnlockedAchievements);
		// Box coins are collected before the cash check, because they are part of the sum.
		int coins = OpenBoxes();
		Assert.InRange(Frog.GetDistance(), 4000, 6000);
		// Cash is floor(distance/5 + 2 per star + 500 for each of the two theme changes + box
		// coins). For example, 4500 distance, 10 stars and 300 coins give 900 + 20 + 1000 + 300 =
		// 2220.
		Assert.Equal(Mathf.Floor(Frog.GetDistance() / 5 + Mode.starsCollected * 2 + 2 * 500 + coins), PlayerPrefs.GetFloat("FS_userparam_cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("FS_userparam_isLavaReached"));
		Assert.True(World.Popup<EndGameGUI>().lbl_firstlava.gameObject.activeSelf);
	}

	[Fact]
	public void OnTheFirstJumpTheHandStopsOrSlowsTimeUntilATap()
	{
		World.Start();
		World.StartRun();
		Throw();
		HUD hud = Mode.hud;
		Assert.True(Until(() => hud.btn_hand.gameObject.activeSelf));
		// The hand's first stop freezes time completely. After a tap time runs again, and the
		// second stop only slows time to a quarter.
		Assert.Equal(0f, Time.timeScale);
		World.Tap("btn_bgr");
		Assert.False(hud.btn_hand.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Until(() => hud.btn_hand.gameObject.activeSelf));
		Assert.Equal(0.25f, Time.timeScale);
		World.Tap("btn_bgr");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTimeAndContinueOrRetryResumes()
	{
		World.Start();
		World.StartRun();
		World.Tap("btn_pause");
		Assert.NotNull(World.Popup<PauseGUI>());
		Assert.Equal(0f, Time.timeScale);
		World.Tap("btn_continue");
		World.Wait(0.5f);
		// Popup<GUIPopUp> matches any kind of popup, so null means none is open.
		Assert.Null(World.Popup<GUIPopUp>());
		Assert.Equal(1f, Time.timeScale);
		GameMode run = Mode;
		// Escape opens the same pause popup as the pause button.
		World.Key(KeyCode.Escape);
		Assert.NotNull(World.Popup<PauseGUI>());
		World.Tap("btn_retry");
		AssertNewRun(run);
	}

	/// <summary>A second later a new run waits on the pier, no popup open and time running.</summary>
	internal static void AssertNewRun(GameMode previous)
	{
		World.Wait(1);
		// NotSame shows that retry built a new GameMode rather than resuming the old one.
		Assert.NotSame(previous, Mode);
		Assert.Equal(GameMode.State.Throw, Mode.state);
		Assert.Null(World.Popup<GUIPopUp>());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseOpensTheShopOverTheRunOrLeavesForTheMenu()
	{
		World.Start();
		World.StartRun();
		GameMode run = Mode;
		World.Tap("btn_pause");
		World.Tap("btn_upgrade");
		Assert.NotNull(Await<UpgradeGUI>());
		// The shop opens over the same run, and time stays stopped while it is open.
		Assert.Same(run, Mode);
		Assert.Equal(0f, Time.timeScale);
		World.Tap("btn_continue");
		World.Wait(0.5f);
		Assert.Null(World.Popup<GUIPopUp>());
		Assert.Same(run, Mode);
		Assert.Equal(1f, Time.timeScale);
		World.Tap("btn_pause");
		World.Tap("btn_mainmenu");
		World.Wait(0.5f);
		// Leaving for the menu ends the run completely, so no game mode remains.
		Assert.Null(Gamelogic.GameMode);
		Assert.Null(World.Popup<GUIPopUp>());
		Assert.Contains(Host.AllObjects(), go => go.activeInHierarchy && go.name == "btn_play");
	}

	[Fact]
	public void OnThePierTheFrogPlaysEveryIdle()
	{
		World.Start();
		string log = World.Logged(() =>
		{
			World.StartRun();
			World.Wait(10);
		});
		// Lines are trimmed, so trailing carriage returns or spaces do not break the exact matches
		// below.
		string[] lines = log.Split('\n').Select(l => l.Trim()).ToArray();
		foreach (string idle in new[] { "idle_alap", "idle1", "idle2", "idle_3_integetes", "Ing_integetes", "idle4", "torna2", "torna3" })
			Assert.Contains("Change DataState - " + idle, lines);
	}

	[Fact]
	public void AStateChangeShowsThePlaneOfThatStateWithItsFrameFromTheAtlas()
	{
		Assert.Contains("Load Atlas: 1", World.Logged(World.Start));
		Froggy froggy = Frog.visual_skeletal;
		froggy.ChangeDataState("idle1");
		// Single asserts that there is exactly one plane and returns it.
		SpritePlaneScript plane = Assert.Single(froggy.GetComponentsInChildren<SpritePlaneScript>());
		PackedSprite sprite = plane.GetComponent<PackedSprite>();
		Assert.Equal("frog_2", plane.GetSprite().GetCurrentFrame());
		Assert.Equal(new Vector2(16, 48), new Vector2(sprite.width, sprite.height));
		froggy.ChangeDataState("surf");
		Assert.Equal("frog_3", plane.GetSprite().GetCurrentFrame());
		Assert.Equal(new Vector2(16, 64), new Vector2(sprite.width, sprite.height));
	}

	[Fact]
	public void MissingAtlasesAndBoneSpritesAreSkippedAndEqualTriadsAreOneKey()
	{
		World.Start();
		// Triads that differ only in their third value count as one set entry, so equality and
		// hashing ignore that value.
		Assert.Single(new System.Collections.Generic.HashSet<FroggyObjectTriad> { new FroggyObjectTriad(1, 2, 3), new FroggyObjectTriad(1, 2, 4) });
		Assert.Single(new System.Collections.Generic.HashSet<SkeletonTriad> { new SkeletonTriad(1, 2, 3), new SkeletonTriad(1, 2, 4) });
		FroggyAtlas atlas = new FroggyAtlas();
		atlas.Init();
		Assert.Null(atlas.GetUV("frog_0"));

		// A sprite of an atlas that is not loaded shows no frame and says so.
		SpriteData data = new SpriteData();
		data.Id = 99;
		data.atlasId = 9;
		data.frames.Add("frog_0");
		// The sprite is added to the shared static table, so Tg_Sprite can look it up by its id.
		SpriteData.spriteDatas.Add(data.Id, data);
		Frog.visual_skeletal.ChangeDataState("idle1");
		SpritePlaneScript plane = Frog.visual_skeletal.GetComponentsInChildren<SpritePlaneScript>()[0];
		Assert.Contains("Missing sprite from atlas: frog_0 AtlasId: 9", World.Logged(() => plane.SetSprite(new Tg_Sprite(data.Id, false))));

		// A skeleton's triad whose bone has no sprite is passed over.
		FroggySkeleton skeleton = new GameObject("skeleton").AddComponent<FroggySkeleton>();
		skeleton.dataState = new SkeletonDataState();
		skeleton.dataState.Id = 1;
		// Bone 5 has no sprite, so Init passes over its triad and the lookup returns null.
		skeleton.Triads.Add(new SkeletonTriad(5, 1, 1));
		skeleton.Init();
		Assert.Null(skeleton.GetBoneSpriteByBoneID(5));
	}

	[Fact]
	public void ASplashMakesWavesThatSpreadAlongTheWater()
	{
		World.Start();
		World.StartRun();
		Water water = Theme.DynamicWater;
		water.Splash(-600f, 30f);
		World.Wait(0.1f);
		// The height changes where the splash landed, and a second later it has also changed 100
		// units away.
		Assert.NotEqual(0f, water.GetHeightDiff(-600f));
		World.Wait(1);
		Assert.NotEqual(0f, water.GetHeightDiff(-500f));
	}
}
