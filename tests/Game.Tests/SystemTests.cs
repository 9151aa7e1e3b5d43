/*
 * Checks what the game does outside a run: advert pacing, score submission, login flags, tracking
 * requests, play-time saving, the day popup, timers and store callbacks. Each test starts a fresh
 * world and reads the results from prefs, from the lists the libraries record or from captured log
 * output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SystemTests
{
	[Fact]
	public void EveryEleventhAdvertRequestShowsAnInterstitial()
	{
		World.Start();
		for (int i = 0; i < 10; i++)
			Gamelogic.Instance.sendPlayHavenAdvertRequest();
		Assert.Equal(0, HeyzapLib.InterstitialsShown);
		Assert.Equal(10, PlayerPrefs.GetInt("FS_PHAdvertCounter"));

		Gamelogic.Instance.sendPlayHavenAdvertRequest();
		Assert.Equal(1, HeyzapLib.InterstitialsShown);
		Assert.Equal(0, PlayerPrefs.GetInt("FS_PHAdvertCounter"));
	}

	[Fact]
	public void MaxingTheLastUpgradeSubmitsTheMaximusScore()
	{
		World.Start();
		Gamelogic.Me.UpgradeAll();
		// Everything is maxed and then ThrowPower is set back two levels, so only the second of
		// the two purchases completes the set and submits the score.
		Gamelogic.Me.upgrades[Upgrade.Type.ThrowPower].Level -= 2;
		Gamelogic.Me.saveData.Cash = 100000;

		Assert.True(Gamelogic.Me.DoUpgrade(Upgrade.Type.ThrowPower));
		Assert.Empty(HeyzapLib.SubmittedScores);
		Assert.True(Gamelogic.Me.DoUpgrade(Upgrade.Type.ThrowPower));

		Assert.Equal(("ffg", "1", "1"), Assert.Single(HeyzapLib.SubmittedScores));
		Assert.Equal(1, new User().saveData.GameCenter_Maximus);
	}

	[Fact]
	public void SwarmLoginCodesSetTheSavedFlagAndASignedInPlayerInitsAtStart()
	{
		World.Start();
		Assert.False(Swarm.isInitialized());
		// Codes 3 and 5 set the saved flag, and code 4 clears it.
		SwarmLoginManager.RaiseLoginStatus(3);
		Assert.Equal(1, PlayerPrefs.GetInt("Swarm"));
		SwarmLoginManager.RaiseLoginStatus(5);
		Assert.Equal(1, PlayerPrefs.GetInt("Swarm"));
		SwarmLoginManager.RaiseLoginStatus(4);
		Assert.Equal(0, PlayerPrefs.GetInt("Swarm"));

		// The flag is set again before the relaunch, so start-up sees a signed-in player.
		SwarmLoginManager.RaiseLoginStatus(3);
		World.Relaunch();
		Assert.True(Swarm.isInitialized());
	}

	[Fact]
	public void TrackedPageviewsAndEventsReachTheTrackingRequest()
	{
		World.Start();
		string requests = World.Logged(() => World.Tap("btn_moregames"));
		Assert.Contains("WWW GET http://www.google-analytics.com/__utm.gif?", requests);
		Assert.Contains("utmp=%2fPlayhavenMoreGames", requests);
		Assert.Contains("utme=5(Mainmenu*mainmenu_open_moregames)", requests);
		Assert.Contains("utmac=" + Gamelogic.GA_ACCOUNTID, requests);

		// A device whose culture reads dates otherwise still sends it.
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("ar-SA");
		try
		{
			requests = World.Logged(() => GoogleAnalyticsHelper.Instance.LogPage("/shop"));
		}
		finally
		{
			// The culture is restored in finally, so later tests are not left with a changed
			// culture.
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
		Assert.Contains("WWW GET http://www.google-analytics.com/__utm.gif?", requests);
	}

	[Fact]
	public void PlayTimeIsSavedEveryMinuteAndOnPauseWhileFocused()
	{
		World.Start();
		// After 61 s the save holds about 60, which shows it saved at the minute mark.
		World.Wait(61);
		float minute = PlayerPrefs.GetFloat("AllTimer");
		Assert.InRange(minute, 60f, 60.2f);

		Host.SendApplicationFocus(false);
		World.Wait(5);
		Host.SendApplicationPause(true);
		float paused = PlayerPrefs.GetFloat("AllTimer");
		// Time after focus is lost is not counted: the pause saves about 61 s, the time waited
		// before focus was lost, not 66.
		Assert.InRange(paused, 60.9f, 61.3f);

		World.Relaunch();
		World.Wait(1);
		Host.SendApplicationPause(true);
		// After a relaunch the saved total carries on and gains about one second.
		Assert.InRange(PlayerPrefs.GetFloat("AllTimer"), paused + 0.9f, paused + 1.2f);
	}

	[Fact]
	public void DayCounterShowsTheDayThenCloses()
	{
		World.Start();
		Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowDayCounterPopup(4));
		DayCounterGUI counter = World.Popup<DayCounterGUI>();
		Assert.NotNull(counter);
		Assert.Equal("Day", counter.lbl_day.Text);
		Assert.Equal("4", counter.lbl_number.Text);

		// The popup is still on top after 1 s and gone after 1.4 s.
		World.Wait(1);
		Assert.Same(counter, GUIPopUpLayer.Instance.GetTopPopup());
		World.Wait(0.4f);
		Assert.Null(GUIPopUpLayer.Instance.GetTopPopup());
	}

	[Fact]
	public void TimersTickAfterTheirDurationUpToMaxTicksUntilRemoved()
	{
		World.Start();
		int limited = 0, endless = 0;
		// A timer fires only once its duration has passed: none at 0.8 s, one at 1.2 s. With max
		// ticks set to 2, the limited timer stops after two ticks.
		TimerManager.Instance.AddTimer(new Timer(1f, false, 2, () => limited++));
		int id = TimerManager.Instance.AddTimer(new Timer(1f, false, 0, () => endless++));

		World.Wait(0.8f);
		Assert.Equal(0, limited);
		World.Wait(0.4f);
		Assert.Equal(1, limited);
		Assert.Equal(1, endless);

		TimerManager.Instance.RemTimer(id);
		World.Wait(3);
		Assert.Equal(2, limited);
		Assert.Equal(1, endless);

		// A tick may remove its own timer; the next one still ticks in that frame.
		bool removed = false;
		// The closure captures the variable id, which is assigned before the timer can fire.
		id = TimerManager.Instance.AddTimer(new Timer(1f, false, 0, () => { TimerManager.Instance.RemTimer(id); removed = true; }));
		TimerManager.Instance.AddTimer(new Timer(1f, false, 0, () => endless++));
		Assert.True(RunTests.Until(() => removed));
		// endless reaches 2 once removed is true, so the second timer ticked in the same frame in
		// which the first removed itself.
		Assert.Equal(2, endless);
	}

	[Fact]
	public void KongregateCallbacksReachTheirListenersAndUsingAnItemPostsIt()
	{
		World.Start();
		string[] bought = null;
		KongregateAPIManager.OnPurchaseResult = (items, success) => bought = success ? items : null;
		string log = World.Logged(() =>
		{
			KongregateAPIManager.API_OnPurchaseResult(new[] { "coins" }, true);
			Gamelogic.Instance.StartCoroutine(new KongregateItem(42, "coins", "", 1).Use());
			World.Wait(0.1f);
		});
		// The listener is cleared, so it does not outlive this test.
		KongregateAPIManager.OnPurchaseResult = null;
		Assert.Equal(new[] { "coins" }, bought);
		Assert.Contains("WWW POST https://www.kongregate.com/api/use_item.json", log);
		Assert.Contains("id=42", log);
	}
}
