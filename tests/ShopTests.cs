// The shop and purchases (jobs.md §2 M14–M20), for a player past the tutorials; coins come through the game data.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Play.Veteran, so no tutorial steps in, sets coins in the save between the
/// menu and the shop click, then clicks shop panels by their full paths. A purchase is proven by
/// the flag or level it sets and by the coins left, and Reload shows some of them outlast a
/// relaunch. The paid coin pack is granted by calling PurchaseHandler.RegisterPurchase directly,
/// with no click.
/// </summary>
public class ShopTests
{
	const string Panel = "UIMenu/UICamera/Panel/";

	// The shop hub of a player with the given coins.
	static Play Shop(long coins, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
	{
		var play = Play.Veteran(platform);
		play.Do(Play.Menu);
		// Set once the menu is reached, in the loaded save, before the shop reads it.
		Play.Saved.coins = coins;
		play.Do("click " + Panel + "Main/Anchor_BottomRight/Button_Shop\nwait 30");
		return play;
	}

	static string Open(string button)
	{
		// For example, Open("SuperMoves") clicks ShopSelect/Anchor_Center/Button_SuperMoves and
		// waits 30 frames.
		return "click " + Panel + "ShopSelect/Anchor_Center/Button_" + button + "\nwait 30";
	}

	[Fact]
	public void BuyingTheLaserPaysForItAndEquipsItForTheNextRun()
	{
		var play = Shop(4000);
		string printed = play.Do(Open("SuperMoves") + "\nshow " + Panel + "ShopSupers/Anchor_Center/Cost_Laser");
		Assert.Contains("label \"3500\"", printed);
		printed = play.Do("click " + Panel + "ShopSupers/Anchor_Right/Button_BuyLaser\nwait 30");
		// 4000 less the 3500 price leaves 500, shown in the total label and still there after
		// Reload.
		Assert.Contains(Panel + "Common/Anchor_Top/Label_TotalCoins: 500", printed);
		Assert.True(Play.Saved.superLaser);
		Assert.Equal(500, play.Reload().coins);
	}

	[Fact]
	public void TheLaserCannotBeBoughtWithoutTheCoins()
	{
		// One coin short of the 3500 price, so neither the flag nor the coins change.
		var play = Shop(3499);
		play.Do(Open("SuperMoves") + "\nclick " + Panel + "ShopSupers/Anchor_Right/Button_BuyLaser\nwait 30");
		Assert.False(Play.Saved.superLaser);
		Assert.Equal(3499, Play.Saved.coins);
	}

	[Fact]
	public void ReloadingBuysThreeShots()
	{
		var play = Shop(1200);
		play.Do(Open("ReloadSupers") + "\nclick " + Panel + "ShopReload/Anchor_Right/Button_BuyLaser\nwait 30");
		Assert.Equal(3, Play.Saved.ammoLaser);
		// Three shots for 500 coins: 1200 becomes 700.
		Assert.Equal(700, Play.Saved.coins);
	}

	[Fact]
	public void JohnnysUpgradesRaiseHeartsAndTheAmmoCaseUpToTheMaximum()
	{
		var play = Shop(20000);
		int hearts = Play.Saved.maxHearts, ammo = Play.Saved.ammoLevel;
		play.Do(Open("UpgradeJohnny"));
		// Eight rounds of both buttons, more than the levels left below 7, so the last clicks meet
		// the cap and neither value may pass 7.
		for (int i = 0; i < 8; i++)
		{
			play.Do("click " + Panel + "ShopJohnny/Anchor_Right/Button_BuyHealth\nwait 10\nclick " + Panel + "ShopJohnny/Anchor_Right/Button_BuyAmmoCase\nwait 10");
		}
		Assert.Equal(7, Play.Saved.maxHearts);
		Assert.Equal(7, Play.Saved.ammoLevel);
		Assert.True(Play.Saved.coins < 20000 && hearts < 7 && ammo < 7);
		Assert.Contains("Button_MaxHealth: sprite Button_MaxHealth", play.Do("show " + Panel + "ShopJohnny/Anchor_Right"));
	}

	[Fact]
	public void TheLaserGrowsAndLastsLongerWithItsUpgrades()
	{
		var play = Shop(2000);
		play.Do(Open("UpgradeSupers") + "\nclick " + Panel + "ShopLaserGun/Anchor_Right/Button_BuySize\nwait 10\nclick " + Panel + "ShopLaserGun/Anchor_Right/Button_BuyDuration\nwait 10");
		Assert.Equal(2, Play.Saved.laserSize);
		Assert.Equal(2, Play.Saved.laserDuration);
		// Both upgrades together take 1200 coins, 2000 becoming 800, and each ends at level 2.
		Assert.Equal(800, Play.Saved.coins);
	}

	[Fact]
	public void ACoinPackIsAskedOfTheStoreAndNothingComesUnpaid()
	{
		var play = Shop(0);
		string printed = play.Do(Open("GetCoins") + "\nclick " + Panel + "ShopCoins/Anchor_Right/Button_BuyBucket\nwait 30");
		// The store request is printed, and with no payment the coins stay at zero.
		Assert.Contains("StoreKit.PurchaseContent(coin_pack_standard): unpaid, nothing granted", printed);
		Assert.Equal(0, Play.Saved.coins);
	}

	[Fact]
	public void TheStoresAnswerForAPaidPackGivesItsCoins()
	{
		var play = Shop(0);
		// Stands for the store's answer; the pack's 6000 coins reach the save at once and survive
		// Reload.
		PurchaseHandler.instance.RegisterPurchase("coin_pack_standard");
		Assert.Equal(6000, Play.Saved.coins);
		Assert.Equal(6000, play.Reload().coins);
	}

	[Fact]
	public void APremiumItemIsAskedOfTheStoreAndStaysLockedUnpaid()
	{
		var play = Shop(0);
		// MaximumJohnny is opened and then confirmed with Button_Yes; the store is asked, yet the
		// flag stays false.
		string printed = play.Do(Open("PremiumItems") + "\nclick " + Panel + "ShopPremium/Anchor_Right/MaximumJohnny\nwait 30\nclick " + Panel + "ShopPremium/Anchor_Right/Button_Yes\nwait 30");
		Assert.Contains("StoreKit.PurchaseContent(", printed);
		Assert.False(Play.Saved.maximumJohnny);
	}

	[Fact]
	public void RemoveAdsFromTheMainMenuShowsTheUpgradePack()
	{
		var play = Play.Veteran(RuntimePlatform.Android);
		play.Do(Play.Menu + "\nwait 30");
		string printed = play.Do("click " + Panel + "Main/Anchor_BottomRight/Button_RemoveAds\nwait 40\nshow " + Panel + "ShopPremium");
		Assert.Contains("UpgradePack", printed);
	}

	[Fact]
	public void OnAPhoneTheShopUnlocksTheAchievementsEarned()
	{
		// The same steps on both platforms; the achievement call must be printed on Android and
		// only there.
		foreach (RuntimePlatform platform in new[] { RuntimePlatform.Android, RuntimePlatform.LinuxPlayer })
		{
			var play = Play.Veteran(platform);
			play.Do(Play.Menu);
			Play.Saved.maxHearts = 7;
			string printed = play.Do("click " + Panel + "Main/Anchor_BottomRight/Button_Shop\nwait 30");
			Assert.Equal(platform == RuntimePlatform.Android, printed.Contains("HeyzapLib.unlockAchievement(ach_upgrade_johnny,ach_max_johnny)"));
		}
	}
}
