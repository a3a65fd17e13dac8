// The tutorial with Alicia the mermaid and the deep links into the menu (jobs.md §3 T1–T12, §2 M13).
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the tutorial through its printed speech: Next clicks Alicia's continue button a given
/// number of times, 50 frames apart, and each test checks the SpeechText lines printed along the
/// way and then the save flags each step sets. InTheShop brings a new player past the hello and the
/// shop tour; other tests start from a run, the Treasures panel, or a save with every flag but one
/// set. Helper arrows are clicked by path where a step waits for that tap.
/// </summary>
public class TutorialTests
{
	const string Tutorial = "UITutorial/UICamera/Panel_Tutorial/Anchor_";
	const string Speech = Tutorial + "Center/SpeechText: ";
	const string Shop = "UIMenu/UICamera/Panel/ShopSelect/Anchor_Center/Button_";

	static string Next(int times)
	{
		// For example, Next(2) is two click and wait-50 pairs, each ending in a newline, so more
		// commands can follow it directly.
		return string.Concat(Enumerable.Repeat("click " + Tutorial + "Center/Button_Continue\nwait 50\n", times));
	}

	// A new player in the shop, past Alicia's hello and her shop tour; while she speaks, the shop behind her takes no tap.
	static Play InTheShop()
	{
		var play = new Play();
		string printed = play.Do(Play.Menu + "\nclick UIMenu/UICamera/Panel/Main/Anchor_BottomRight/Button_Shop\nwait 60\nclick " + Shop + "UpgradeSupers\nwait 30\n" + Next(4));
		// The \\n in the expected text matches a backslash and n as printed, not a line break.
		Assert.Contains(Speech + "Hi!  I'm Alicia the mermaid.\\nNice to meet you.", printed);
		Assert.Contains(Speech + "Looks like you've found\\nthe shop on your own.", printed);
		Assert.True(Play.Saved.hasSaidFirstHello && Play.Saved.hasEnteredShop);
		return play;
	}

	[Fact]
	public void TheTutorialSceneComesWithANewPlayerAndNotWithAVeteran()
	{
		Assert.Contains("Loaded scene: Tutorial", new Play().Do("wait 300"));
		// The veteran's save skips the tutorial scene, and GameObject.Find then gives null, as no
		// object named UITutorial exists.
		Assert.DoesNotContain("Loaded scene: Tutorial", Play.Veteran().Do("wait 300"));
		Assert.Null(GameObject.Find("UITutorial"));
	}

	[Fact]
	public void AliciaGivesAHeartAndAnAmmoCase()
	{
		var play = InTheShop();
		string printed = play.Do("click " + Shop + "UpgradeJohnny\nwait 60\n" + Next(1) + "click " + Tutorial + "Right/HelperArrow_Heart\nwait 60\n" + Next(2) + "click " + Tutorial + "Right/HelperArrow_AmmoCase\nwait 60\n" + Next(2));
		Assert.Contains(Speech + "Go ahead and buy a heart.\\nFirst one is on me!\\n<3", printed);
		Assert.Contains(Speech + "Your case looks a little small.\\nI'll help you though!", printed);
		// The default 2 hearts and Alicia's free one make 3, and the ammo level reaches 2, both at
		// no cost, so coins stay at 0.
		Assert.Equal(3, Play.Saved.maxHearts);
		Assert.Equal(2, Play.Saved.ammoLevel);
		Assert.Equal(0, Play.Saved.coins);
		Assert.True(Play.Saved.hasUpgradedHearts);
	}

	[Fact]
	public void AliciaShowsTheSupersAndBuysThreeLaserRounds()
	{
		var play = InTheShop();
		string printed = play.Do("click " + Shop + "SuperMoves\nwait 60\n" + Next(8));
		Assert.Contains(Speech + "Check out the Supers!\\nThey're ultra powerful but\\nrequire ammo to use.", printed);
		Assert.Contains(Speech + "I bought you 3 Laser Rounds\\nYou can thank me by using\\nthem when you buy the laser.\\n;)", printed);
		// Her gift sets laser ammo to 3 without the laser being bought.
		Assert.Equal(3, Play.Saved.ammoLaser);
		Assert.True(Play.Saved.hasSeenSupers);
	}

	[Fact]
	public void ReloadingBeforeTheSupersSendsThePlayerToThem()
	{
		var play = InTheShop();
		// Opening ReloadSupers first brings her objection, then the Supers speech, within the same
		// two clicks.
		string printed = play.Do("click " + Shop + "ReloadSupers\nwait 60\n" + Next(2));
		Assert.Contains(Speech + "Reloading?  You haven't\\neven seen the Supers yet!\\n>_<", printed);
		Assert.Contains(Speech + "Check out the Supers!\\nThey're ultra powerful but\\nrequire ammo to use.", printed);
	}

	[Fact]
	public void AliciaLovesUpgrades()
	{
		var play = InTheShop();
		string printed = play.Do("click " + Shop + "UpgradeSupers\nwait 60\n" + Next(2));
		Assert.Contains(Speech + "I love upgrading stuff!\\n^_^", printed);
		Assert.True(Play.Saved.hasSeenUpgrades);
	}

	[Fact]
	public void AliciaBringsABananaToSell()
	{
		var play = new Play();
		// Five continues through the Treasures intro, then the banana and the two sell arrows in
		// order; the sale pays 100 coins.
		play.Do(Play.Menu + "\nclick UIMenu/UICamera/Panel/Main/Anchor_BottomRight/Button_Treasures\nwait 60\n" + Next(5));
		string printed = play.Do("click " + Tutorial + "Center/HelperArrow_Banana\nwait 50\nclick " + Tutorial + "Left/HelperArrow_SellOne\nwait 50\nclick " + Tutorial + "Center/HelperArrow_SellTwo\nwait 50");
		Assert.Contains(Speech + "That's some good selling\\ntechnique. Keep it up and\\nyou'll be rich with upgrades!", printed);
		Assert.Equal(100, Play.Saved.coins);
		// Kept in PlayerPrefs, apart from the save data.
		Assert.Equal(1, PlayerPrefs.GetInt("GotTutorialBanana"));
		Assert.True(Play.Saved.hasSoldTreasure);
	}

	[Fact]
	public void AfterARunAliciaSendsThePlayerToTheHeartsInTheShop()
	{
		var play = new Play().StartRun(1);
		// One heart brings death; up to 1000 frames, in steps of 10, wait for the DEATH state.
		play.Repeat("wait 10", 100, () => GameStateManager.instance.currentGameState == GameStateManager.GAME_STATE.DEATH);
		string printed = play.Do("wait 300\nclick UIGame/UICamera/Panel_GameOver/Anchor_TopRight/Button_Restart\nwait 5");
		Assert.Contains(Speech + "Hi!  I'm Alicia the mermaid.\\nNice to meet you.", printed);
		// Restart opens Alicia's hello instead of a new run, so the state stays DEATH.
		Assert.Equal(GameStateManager.GAME_STATE.DEATH, GameStateManager.instance.currentGameState);
		// HelperArrow_Shop loads the menu scene and lands on ShopJohnny, where the heart speech
		// goes on.
		printed = play.Do(Next(3) + "click " + Tutorial + "BottomRight/HelperArrow_Shop\nwait 200\nshow UIMenu/UICamera/Panel/ShopJohnny/Anchor_TopLeft");
		Assert.Contains(Speech + "Let's upgrade your health!\\nI'll meet you in the shop.\\n;)", printed);
		Assert.Contains("Loaded scene: Scene01", printed);
		Assert.Contains(Speech + "Go ahead and buy a heart.\\nFirst one is on me!\\n<3", printed);
		Assert.Contains("Title_Johnny: sprite Title_Johnny alpha 1.00", printed);
	}

	[Fact]
	public void AChestThatFloatsByStopsTheGameForAlicia()
	{
		var play = new Play().StartRun(7);
		string printed = "";
		// Strokes of 10 frames, up to 150, until the chest speech shows; printed holds only the
		// last batch's output.
		for (int i = 0; i < 150 && !printed.Contains("Whoa!"); i++)
		{
			printed = play.Do("press Right\nwait 3\nrelease Right\nwait 7");
		}
		Assert.Contains(Speech + "Whoa!\\nAlways loot some booty, Johnny!\\nFollow the flashing arrow!", printed);
		// The run is frozen during her speech, and after two continues time runs at 1 again.
		Assert.Equal(0.0f, Time.timeScale);
		play.Do(Next(2));
		Assert.True(Play.Saved.hasEncounteredChest);
		Assert.Equal(1.0f, Time.timeScale);
	}

	[Fact]
	public void TheLastTutorialCompletesThemAllAndAliciaLeaves()
	{
		var play = new Play(platform: RuntimePlatform.Android);
		play.Do(Play.Menu);
		GameDataVO data = Play.Saved;
		// Every flag but hasSeenUpgrades is set, so the UpgradeSupers speech is the last one left,
		// and finishing it sets tutorialsComplete.
		data.hasSaidFirstHello = data.hasEnteredShop = data.hasUpgradedHearts = data.hasSoldTreasure = data.hasSeenSupers = data.hasEncounteredChest = true;
		string printed = play.Do("click UIMenu/UICamera/Panel/Main/Anchor_BottomRight/Button_Shop\nwait 60\nclick " + Shop + "UpgradeSupers\nwait 60\n" + Next(2));
		Assert.True(Play.Saved.tutorialsComplete);
		// On Android the achievement unlock is printed.
		Assert.Contains("HeyzapLib.unlockAchievement(ach_completed_tutorials)", printed);
		Assert.Null(GameObject.Find("UITutorial"));
	}
}
