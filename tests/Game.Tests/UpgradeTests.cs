using UnityEngine;
using Xunit;

public class UpgradeTests
{
	[Fact]
	public void BuyingAnUpgradeTakesItsPriceAndSavesItsLevel()
	{
		World.Start();
		Gamelogic.Me.saveData.Cash = 100000;
		Upgrade power = Gamelogic.Me.upgrades[Upgrade.Type.ThrowPower];
		int price = power.Price;

		Assert.True(Gamelogic.Me.DoUpgrade(Upgrade.Type.ThrowPower));

		Assert.Equal(100000 - price, Gamelogic.Me.saveData.Cash);
		Assert.Equal(1, new User().upgrades[Upgrade.Type.ThrowPower].Level);
	}
}
