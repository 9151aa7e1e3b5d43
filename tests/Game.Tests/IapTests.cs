/*
 * Drives the in-app purchase screen: each test starts the game, opens the screen from the menu
 * through the shop, and buys cards by tapping their buy buttons. Results are read back from the
 * save data, from PlayerPrefs keys and from the popups, covering the Like-us reward, video
 * rewards, Swarm coin packs, the offline popup and an inventory credit on resume.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class IapTests
{
	/// <summary>From the menu to the shop, then its IAP button.</summary>
	static void OpenIap()
	{
		// With one jump attempt saved, Play opens the shop; MenuTests shows the same path giving
		// UpgradeGUI.
		Gamelogic.Me.saveData.JumpAttempts = 1;
		World.Tap("btn_play");
		World.Wait(1);
		World.Tap("btn_iap");
		World.Wait(1);
		Assert.NotNull(World.Popup<IAP_Screen>());
	}

	static List<string> Cards()
	{
		// Card names of active objects only, in the order Host.AllObjects returns them.
		return Host.AllObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<IAP_ScreenItem>())
			.Where(card => card != null).Select(card => card.lbl_iap_name.Text).ToList();
	}

	/// <summary>Taps the buy button of the IAP card whose name starts so; the IAP screen is on top, so only its cards take taps.</summary>
	static void Buy(string card)
	{
		List<IAP_ScreenItem> cards = Host.AllObjects().Where(go => go.activeInHierarchy && go.name == "btn_buy")
			.Select(go => go.transform.parent.GetComponent<IAP_ScreenItem>()).Where(item => item != null).ToList();
		// The tap name carries a 1-based index into the same order: a match at index 2 taps
		// "btn_buy 3".
		int n = cards.FindIndex(item => item.lbl_iap_name.Text.StartsWith(card));
		Assert.True(n >= 0, "no card " + card);
		World.Tap("btn_buy " + (n + 1));
	}

	[Fact]
	public void LikeUsPaysOnceAndLeavesTheList()
	{
		World.Start();
		OpenIap();
		Assert.Contains("Like us for\nfree coins", Cards());

		Buy("Like us");

		Assert.Equal(1000f, PlayerPrefs.GetFloat("FS_userparam_cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("FS_userparam_facebookShow"));
		Assert.Equal("1000", World.Popup<IAP_Screen>().lbl_coins.Text);
		Assert.DoesNotContain("Like us for\nfree coins", Cards());
		World.Tap("btn_continue");
		World.Wait(1);
		World.Tap("btn_iap");
		World.Wait(1);
		// Reopened, the list holds five cards and no Like-us card, and the cash is still 1000, so
		// it paid once.
		Assert.Equal(new[] { "Watch video for\nfree coins", "Small pack", "Normal pack", "Big pack", "Giant pack" }, Cards());
		Assert.Equal(1000f, Gamelogic.Me.saveData.Cash);
	}

	[Fact]
	public void NoVideoIsOfferedAndAVideoRewardPaysAHundredAUnit()
	{
		World.Start();
		OpenIap();

		Buy("Watch video");
		World.Wait(0.5f);
		Assert.Equal("No video advertisment is available, please try again later!", World.Popup<PopupOK>().lbl_text.Text);
		Assert.Equal(0f, Gamelogic.Me.saveData.Cash);

		AdColony.RaiseV4VCResult(true, "x", 5);
		AdColony.RaiseV4VCResult(false, "x", 5);
		// Only the successful report pays: 5 units times 100 is 500, and the failed one adds
		// nothing.
		Assert.Equal(500f, PlayerPrefs.GetFloat("FS_userparam_cash"));
	}

	[Fact]
	public void ACoinPackAsksTheSignInAndTheStoreAnswersUnpaid()
	{
		World.Start();
		OpenIap();

		Buy("Small pack");
		Assert.True(Swarm.isInitialized());
		Buy("Small pack");
		// Initialized but not yet logged in, the second tap requests no listing.
		Assert.Empty(SwarmStore.RequestedListings);
		Swarm.SetLoggedIn(true);
		Buy("Small pack");

		Assert.Equal(new[] { 1047 }, SwarmStore.RequestedListings);
		Assert.Equal(0f, PlayerPrefs.GetFloat("FS_userparam_cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("FS_userparam_isPaidUser"));
	}

	[Fact]
	public void OfflineEveryCardShowsTheConnectionPopup()
	{
		World.Start();
		OpenIap();
		Host.InternetReachability = NetworkReachability.NotReachable;

		foreach (string card in new[] { "Like us", "Watch video", "Small pack" })
		{
			Buy(card);
			World.Wait(0.5f);
			Assert.Equal("Please, check your internet connection!", World.Popup<PopupOK>().lbl_text.Text);
			World.Tap("btn_ok");
			Assert.NotNull(World.Popup<IAP_Screen>());
		}
		Assert.Equal(0f, Gamelogic.Me.saveData.Cash);
		Assert.False(Gamelogic.Me.saveData.IsShowFacebookPage);
		// Offline, the pack tap stops at the popup, so Swarm is never initialized.
		Assert.False(Swarm.isInitialized());
	}

	[Fact]
	public void AnItemInTheInventoryIsCreditedOnceOnResume()
	{
		World.Start();
		SwarmUserInventory.AddItem(929, 1);

		Host.SendApplicationPause(false);
		Host.SendApplicationPause(false);

		// Two resumes still give 10000, so the item is credited once.
		Assert.Equal(10000f, PlayerPrefs.GetFloat("FS_userparam_cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("FS_userparam_isPaidUser"));
	}
}
