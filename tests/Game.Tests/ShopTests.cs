/*
 * Checks the upgrade shop through its popup and through Gamelogic's upgrade calls: prices, levels,
 * cash, locks and achievements. OpenShop sets a jump count and cash, then taps Play so the shop
 * opens instead of the pier. Card finds the nth active card from the order of its btn_bgr objects.
 * Levels are read back through new User(), which shows what was saved and not only the live table.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// Card numbers in the shop's order (UpgradeGUI.GetUpgradeList, by Priority).
	const int ThrowPower = 1, WaterFriction = 2, LavaResist = 11;

	/// <summary>After one jump attempt the menu's Play opens the shop.</summary>
	static void OpenShop(float cash)
	{
		Gamelogic.Me.saveData.JumpAttempts = 1;
		Gamelogic.Me.saveData.Cash = cash;
		World.Tap("btn_play");
		World.Wait(1);
		Assert.NotNull(World.Popup<UpgradeGUI>());
	}

	static UpgradeGUIItem Card(int n)
	{
		// n is 1-based and matches the number suffix on button names such as "btn_buy 1".
		// ElementAt throws if fewer than n cards are active.
		GameObject bgr = Host.AllObjects().Where(go => go.activeInHierarchy && go.name == "btn_bgr").ElementAt(n - 1);
		return bgr.transform.parent.GetComponent<UpgradeGUIItem>();
	}

	[Fact]
	public void TappingBuyOnACardBuysItsNextLevel()
	{
		World.Start();
		OpenShop(1000);

		// The first level costs 350, so 1000 leaves 650.
		World.Tap("btn_buy " + ThrowPower);

		Assert.Equal(650f, PlayerPrefs.GetFloat("FS_userparam_cash"));
		Assert.Equal(1, new User().upgrades[Upgrade.Type.ThrowPower].Level);
		Assert.Equal(1, PlayerPrefs.GetInt("FS_userparam_upgradeBoughtCounter"));
		Assert.Equal("650", World.Popup<UpgradeGUI>().lbl_coins.Text);
		// The next level costs 1000, more than is left: shown grey, its buy button disabled.
		Assert.Equal(Smile.FONT_COLOR_GRAY + Smile.NBSP + "1000" + Smile.NBSP, Card(ThrowPower).lbl_upgr_value.Text);
		Assert.False(Card(ThrowPower).btn_buy.controlIsEnabled);
		// The first tag reads 1 and the second 0, which shows one level owned.
		Assert.Equal(1f, Card(ThrowPower).upgradeTags[0].Value);
		Assert.Equal(0f, Card(ThrowPower).upgradeTags[1].Value);
	}

	[Fact]
	public void AMaxedCardIgnoresTapsAndTooLittleCashOpensTheIapScreen()
	{
		World.Start();
		OpenShop(15000);

		// Tapping a card's background buys it. 15000 buys LavaResist and leaves 0, and its buy
		// button then hides because that card is maxed.
		World.Tap("btn_bgr " + LavaResist);
		Assert.Equal(0f, Gamelogic.Me.saveData.Cash);
		Assert.False(Card(LavaResist).btn_buy.gameObject.activeSelf);
		World.Tap("btn_bgr " + LavaResist);
		World.Wait(1);
		Assert.NotNull(World.Popup<UpgradeGUI>());
		Assert.Equal(1, new User().upgrades[Upgrade.Type.LavaResist].Level);

		// With no cash left, the tap opens the purchase screen and changes no level or cash.
		World.Tap("btn_bgr " + WaterFriction);
		World.Wait(1);
		Assert.NotNull(World.Popup<IAP_Screen>());
		Assert.Equal(0f, Gamelogic.Me.saveData.Cash);
		Assert.Equal(0, new User().upgrades[Upgrade.Type.WaterFriction].Level);
	}

	[Fact]
	public void BuyingTheLastUpgradeInTheShopUnlocksItsAchievement()
	{
		World.Start();
		foreach (Upgrade upgrade in Gamelogic.Me.upgrades.Values.Where(u => u.IsEnabled))
			Gamelogic.Me.saveData.SaveUpgrade(upgrade.GetUpgradeType, upgrade.GetUpgradeType == Upgrade.Type.ThrowPower ? 4 : upgrade.MaxLevel);
		Gamelogic.Me.LoadUser();
		OpenShop(10000);

		World.Tap("btn_bgr " + ThrowPower);

		Assert.True(new User().HasUserAllUpgrade());
		Assert.Equal("hYU", Assert.Single(HeyzapLib.UnlockedAchievements));
	}

	[Fact]
	public void MainMenuGoesBackToTheMenu()
	{
		World.Start();
		OpenShop(0);

		World.Tap("btn_mainmenu");
		World.Wait(1);

		Assert.Null(World.Popup<GUIPopUp>());
		Assert.True(Gamelogic.GameMode == null);
		Assert.NotEmpty(GUIBarLayer.Instance.GetComponentsInChildren<MainMenuGUI>());
	}

	[Fact]
	public void PricesAndValuesFollowTheTableUpToTheMaxLevel()
	{
		World.Start();
		Upgrade power = Gamelogic.Me.upgrades[Upgrade.Type.ThrowPower];
		Gamelogic.Me.saveData.Cash = 18350;
		List<int> prices = new List<int>();
		List<float> values = new List<float> { power.Value };
		// The loop buys until the upgrade is maxed or no longer affordable. 18350 is exactly 350 +
		// 1000 + 2000 + 5000 + 10000, so the cash ends at 0.
		while (!power.IsMaxed() && Gamelogic.Me.CanUpgrade(Upgrade.Type.ThrowPower))
		{
			prices.Add(power.Price);
			Assert.True(Gamelogic.Me.DoUpgrade(Upgrade.Type.ThrowPower));
			values.Add(power.Value);
		}
		Assert.Equal(new[] { 350, 1000, 2000, 5000, 10000 }, prices);
		// The list has six values, for levels 0 through 5.
		Assert.Equal(new[] { 1f, 1.25f, 1.35f, 1.45f, 1.55f, 1.65f }, values);
		Assert.Equal(5, power.MaxLevel);
		Assert.Equal(0f, Gamelogic.Me.saveData.Cash);

		// Cash equal to the price is enough; one less is not, and then nothing changes.
		Gamelogic.Me.saveData.Cash = 49;
		Assert.False(Gamelogic.Me.DoUpgrade(Upgrade.Type.WaterFriction));
		Assert.Equal(49f, Gamelogic.Me.saveData.Cash);
		Assert.Equal(0, new User().upgrades[Upgrade.Type.WaterFriction].Level);
		Gamelogic.Me.saveData.Cash = 50;
		Assert.True(Gamelogic.Me.CanUpgrade(Upgrade.Type.WaterFriction));

		// A saved level above the table loads as the max level.
		Gamelogic.Me.saveData.SaveUpgrade(Upgrade.Type.Surf, 7);
		Assert.True(new User().upgrades[Upgrade.Type.Surf].IsMaxed());
	}

	[Fact]
	public void NuclearJetpackIsLockedUntilTheJetpackIsBought()
	{
		World.Start();
		Gamelogic.Me.saveData.Cash = 800;

		Assert.True(Gamelogic.Me.IsUpgradeLocked(Upgrade.Type.JetpackNuclear));
		Assert.True(Gamelogic.Me.DoUpgrade(Upgrade.Type.Jetpack));
		Assert.False(Gamelogic.Me.IsUpgradeLocked(Upgrade.Type.JetpackNuclear));
		Assert.False(Gamelogic.Me.IsUpgradeLocked(Upgrade.Type.Jetpack));
	}
}
