/*
 * Checks the main menu against the save: which buttons start visible, how the music and voice
 * toggles persist across a relaunch, what reset progress wipes and keeps, the more-games badge,
 * quitting by Escape, and how popups stack. Each test begins with World.Start, World.Relaunch is
 * used where a value must survive a restart, and popup order is read from each popup's local z.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static MainMenuGUI Menu()
	{
		// The menu sits under the bar layer; FirstOrDefault gives null when none is there.
		return GUIBarLayer.Instance.GetComponentsInChildren<MainMenuGUI>().FirstOrDefault();
	}

	static float Z(GUIPopUp popup)
	{
		// Local z orders the popups: in these tests the top one is at -500 and those behind it at
		// -200 or -100.
		return popup.transform.localPosition.z;
	}

	[Fact]
	public void StartShowsTheMenuFromTheSave()
	{
		World.Start();
		MainMenuGUI menu = Menu();
		Assert.True(menu.btn_play.gameObject.activeInHierarchy);
		Assert.True(menu.btn_moregames.gameObject.activeInHierarchy);
		Assert.True(menu.btn_resetprogress.gameObject.activeInHierarchy);
		// activeSelf is checked, so each button's own flag is tested whatever its parents do.
		foreach (UIButton hidden in new[] { menu.btn_gamecenter, menu.btn_swarm, menu.btn_appstore, menu.btn_googleplay, menu.btn_kongregate, menu.btn_longestjump })
			Assert.False(hidden.gameObject.activeSelf, hidden.name);
		Assert.All(Gamelogic.Instance.themes, theme => Assert.False(theme.enabled));
		Assert.False(Gamelogic.Instance.Froggy.enabled);

		Gamelogic.Me.saveData.BestDistance = 123.9f;
		Gamelogic.Me.saveData.SaveUpgrade(Upgrade.Type.Jetpack, 2);
		World.Relaunch();

		Assert.True(Menu().btn_longestjump.gameObject.activeSelf);
		// 123.9 is shown as "123": the distance is cut, not rounded.
		Assert.Equal("123", Menu().lbl_longestjump.PlainText);
		Assert.Equal(2, Gamelogic.Me.upgrades[Upgrade.Type.Jetpack].Level);
	}

	[Fact]
	public void MusicAndVoiceTogglesAreSavedAndApplied()
	{
		World.Start();
		Assert.NotNull(SoundManager.Instance.Play(SoundManager.SoundClips.balljump, 1));

		World.Tap("btn_music_on");
		World.Tap("btn_voice_on");

		// Stored inverted: 1 = off.
		Assert.Equal(1, PlayerPrefs.GetInt("FS_userparam_musicEnabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("FS_userparam_voiceEnabled"));
		Assert.True(GameObject.Find("BGMusic").audio.mute);
		Assert.False(Menu().btn_music_on.gameObject.activeSelf);
		Assert.True(Menu().btn_voice_off.gameObject.activeSelf);
		// With the voice off, playing a clip gives null instead of a sound.
		Assert.Null(SoundManager.Instance.Play(SoundManager.SoundClips.balljump, 1));

		World.Relaunch();
		// After the relaunch the saved flags are applied again: music stays muted and the off
		// button shows.
		Assert.True(GameObject.Find("BGMusic").audio.mute);
		Assert.True(Menu().btn_music_off.gameObject.activeSelf);

		World.Tap("btn_music_off");
		World.Tap("btn_voice_off");
		Assert.Equal(0, PlayerPrefs.GetInt("FS_userparam_musicEnabled"));
		Assert.False(GameObject.Find("BGMusic").audio.mute);
		Assert.True(Menu().btn_voice_on.gameObject.activeSelf);
		Assert.NotNull(SoundManager.Instance.Play(SoundManager.SoundClips.balljump, 1));
	}

	[Fact]
	public void ResetYesWipesProgressButKeepsMaximusAndPaid()
	{
		World.Start();
		UserSaveData save = Gamelogic.Me.saveData;
		save.Cash = 5000;
		save.BestDistance = 300;
		save.GameCenter_Maximus = 2;
		save.IsPaidUser = true;
		save.IsMusicEnabled = false;
		// An upgrade bought before the relaunch, so the reset must bring its level back to 0.
		Assert.True(Gamelogic.Me.DoUpgrade(Upgrade.Type.ThrowPower));
		PlayerPrefs.SetInt("FS_tutorial_showed_basic", 1);
		World.Relaunch();
		Assert.True(Menu().btn_longestjump.gameObject.activeSelf);

		World.Tap("btn_resetprogress");
		Assert.NotNull(World.Popup<ResetPopupGUI>());
		World.Tap("btn_yes");
		World.Wait(0.5f);

		Assert.Null(GUIPopUpLayer.Instance.GetTopPopup());
		// A fresh User reads the saved data, so this checks what was stored, not the live object.
		Assert.Equal(0, new User().saveData.Cash);
		Assert.Equal(0, Gamelogic.Me.upgrades[Upgrade.Type.ThrowPower].Level);
		Assert.False(PlayerPrefs.HasKey("FS_tutorial_showed_basic"));
		Assert.Equal(2, PlayerPrefs.GetInt("FS_userparam_gc_maximus"));
		// Maximus and the paid flag survive the reset; the best distance does not, so the
		// longest-jump button hides.
		Assert.Equal(1, PlayerPrefs.GetInt("FS_userparam_isPaidUser"));
		Assert.False(Menu().btn_longestjump.gameObject.activeSelf);
		Assert.False(Menu().lbl_longestjump.gameObject.activeInHierarchy);
		// Music was off before the reset; after it the music is on and unmuted.
		Assert.True(Menu().btn_music_on.gameObject.activeSelf);
		Assert.False(GameObject.Find("BGMusic").audio.mute);
	}

	[Fact]
	public void ResetNoClosesAndKeepsProgress()
	{
		World.Start();
		Gamelogic.Me.saveData.Cash = 5000;

		World.Tap("btn_resetprogress");
		World.Tap("btn_no");
		World.Wait(0.5f);

		Assert.Null(GUIPopUpLayer.Instance.GetTopPopup());
		Assert.Equal(5000, new User().saveData.Cash);
	}

	[Fact]
	public void BadgeCountShowsOnMoreGamesAndTheButtonAsksForMoreGames()
	{
		World.Start();
		Assert.Equal(1, PlayHavenManager.instance.BadgeRequests);

		PlayHavenManager.instance.RaiseBadgeUpdate(1, "3");
		NotificationButton badge = Assert.Single(Menu().btn_moregames.GetComponentsInChildren<NotificationButton>(true));
		Assert.True(badge.gameObject.activeSelf);
		Assert.Equal("3", badge.lbl_count.PlainText);

		PlayHavenManager.instance.RaiseBadgeUpdate(2, "none");
		// A count that is not a number leaves the last one shown; "0" hides the badge.
		Assert.Equal("3", badge.lbl_count.PlainText);
		PlayHavenManager.instance.RaiseBadgeUpdate(3, "0");
		Assert.False(badge.gameObject.activeSelf);

		World.Tap("btn_moregames");
		Assert.Equal((PlayHavenBinding.RequestType.MORE_GAMES, "more_games"), Assert.Single(PlayHavenBinding.SentRequests));
	}

	[Fact]
	public void EscapeAtTheMenuAsksBeforeQuitting()
	{
		World.Start();
		World.Key(KeyCode.Escape);
		Assert.NotNull(World.Popup<ExitGUI>());

		World.Tap("btn_no");
		World.Wait(0.5f);
		Assert.Null(GUIPopUpLayer.Instance.GetTopPopup());
		Assert.False(Host.QuitRequested);

		World.Tap("btn_resetprogress");
		World.Key(KeyCode.Escape);
		// Escape with the reset popup open keeps that popup on top instead of asking to quit.
		Assert.NotNull(World.Popup<ResetPopupGUI>());
		World.Tap("btn_no");
		World.Wait(0.5f);

		World.Key(KeyCode.Escape);
		World.Tap("btn_yes");
		Assert.True(Host.QuitRequested);
		Assert.True(PlayerPrefs.GetFloat("AllTimer") > 0);
	}

	[Fact]
	public void PopupsStackBehindTheTopAndComeBackWhenItCloses()
	{
		World.Start();
		Gamelogic.Me.saveData.JumpAttempts = 1;
		World.Tap("btn_play");
		UpgradeGUI shop = World.Popup<UpgradeGUI>();
		Assert.NotNull(shop);
		World.Tap("btn_iap");
		IAP_Screen iap = World.Popup<IAP_Screen>();
		Assert.NotNull(iap);
		Assert.Equal(-100, Z(shop));
		Assert.Equal(-500, Z(iap));

		World.Key(KeyCode.Escape);
		ExitGUI exit = World.Popup<ExitGUI>();
		Assert.NotNull(exit);
		// Pushing the exit popup moves the IAP screen from -500 to -200, behind the new top.
		Assert.Equal(-200, Z(iap));
		Assert.Equal(-500, Z(exit));

		// The exit popup is alive, so the top is closed before a new one is pushed.
		World.Key(KeyCode.Escape);
		Assert.NotNull(World.Popup<ExitGUI>());
		Assert.NotSame(exit, World.Popup<ExitGUI>());
		// Three popups: the shop, the IAP screen and the new exit popup.
		Assert.Equal(3, GUIPopUpLayer.Instance.GetActivePopupCounts());
		Assert.Equal(-200, Z(iap));

		World.Tap("btn_no");
		World.Wait(0.5f);
		// Closing the exit popup brings the IAP screen back to the top at -500, with the shop
		// still at -100.
		Assert.Same(iap, GUIPopUpLayer.Instance.GetTopPopup());
		Assert.Equal(-500, Z(iap));
		Assert.Equal(-100, Z(shop));
	}
}
