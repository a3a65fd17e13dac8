// Coins, hearts, treasures, the laser and rocking out (jobs.md §4 G10–G16).
using System.Linq;
using Xunit;

/// <summary>
/// Each case starts a run with StartRun(7) and drives the character with key presses and the Fight,
/// Row and Whack command strings.
/// </summary>
public class PickupTests
{
	// Rowing ahead with the button held.
	const string Row = "press Right\nwait 6";

	[Fact]
	public void CoinsCountOnTheHudAndAHundredOfThemSendAHeart()
	{
		var play = new Play().StartRun(7);
		var game = Play.Find<GameManager>("GameManager");
		var guy = Play.Find<Guy>("Guy");
		// lowest starts at 7 and follows the least health seen, so it drops below 7 once he has
		// been hurt.
		int lowest = 7;
		// Fights at most 80 rounds, stopping once he has 130 coins and has been hurt at least
		// once.
		for (int i = 0; i < 80 && (game.GetCoins() < 130 || lowest == 7); i++)
		{
			play.Do(Play.Fight);
			lowest = System.Math.Min(lowest, guy.GetCurrentHealth());
		}
		string hud = play.Do("wait 30\nshow UIGame/UICamera/Panel_HUD/Controls_TopRight/Coin_Counter");
		Play.CoinsAtTheSurface();
		// The counter's sprite carries the hundreds digit of the coins, so 134 coins gives 134 /
		// 100 % 10 = 1 and sprite coin_counter.1.
		Assert.Contains("sprite coin_counter." + (game.GetCoins() / 100 % 10), hud);
		Assert.True(lowest < 7);
		// A heart that the coins send makes up for one lost (the lowest health is followed as he fights on).
		Assert.True(play.Repeat(Play.Fight, 40, () => guy.GetCurrentHealth() > (lowest = System.Math.Min(lowest, guy.GetCurrentHealth()))));
	}

	[Fact]
	public void CoinsThatTheWavesBringFloatAtTheirWaterLine()
	{
		var play = new Play().StartRun(7);
		var water = Play.Find<Water>("Water");
		var afloat = new System.Collections.Generic.HashSet<PopCan>();
		for (int frame = 0; frame < 90; frame++)
		{
			play.Do("wait 1");
			// Each coin as it comes in from the right, before Johnny collects it.
			foreach (PopCan coin in Play.Find<PopCanManager>("PopCanManager").GetComponentsInChildren<PopCan>().Where(c => c.IsActive() && afloat.Add(c)))
			{
				UnityEngine.Vector3 at = coin.transform.position;
				// The coin's height above the wave line plus the water's y must be 8 to 12. A wave
				// y of 3, water y of 100 and coin y of 113 gives 10.
				Assert.InRange(at.y - water.GetWaveY(at.x) - water.GetPosition().y, 8.0f, 12.0f);
			}
		}
		Assert.NotEmpty(afloat);
	}

	[Fact]
	public void TheMermaidGivesATreasureToAJohnnyWhoRowsToHer()
	{
		var play = new Play().StartRun(7);
		var game = Play.Find<GameManager>("GameManager");
		// First 25 kills, then rowing until some entry of the saved collection is above 0.
		play.Repeat(Play.Fight, 120, () => game.totalKills >= 25);
		play.Repeat(Row, 150, () => Play.Saved.collection.Any(c => c > 0));
		// Entries below 0 count as 0, so the sum says that exactly one treasure was given.
		Assert.Equal(1, Play.Saved.collection.Sum(c => System.Math.Max(c, 0)));
	}

	[Fact]
	public void AHeartMetDuringTheTreasureCelebrationWaitsForItsEnd()
	{
		var play = new Play().StartRun(7);
		var game = Play.Find<GameManager>("GameManager");
		var guy = Play.Find<Guy>("Guy");
		play.Repeat(Play.Fight, 120, () => game.totalKills >= 25);
		play.Do("press Right");
		// Holding Right, waits up to 600 frames for the sticky animation, which starts as he takes
		// the treasure.
		play.Repeat("wait 1", 600, () => guy.IsStickyAnim());
		// The heart that the coins send comes as he takes the treasure.
		var heart = Play.Find<FloatingHeart>("FloatingHeart");
		heart.Send();
		UnityEngine.Vector3 at = heart.transform.position;
		at.x = guy.GetPosition().x;
		// The heart is sent and placed at the character's x, so it reaches him during the
		// celebration.
		heart.transform.position = at;
		Assert.Contains("sprite sticky_icon_", play.Do("release Right\nwait 20\nshow StickyManager/StickyIcons(Clone)"));
		// After the icon shows, both the sticky and heart animations must end within 120 frames.
		// Then an attack has to start a whack animation, so control has returned.
		play.Repeat("wait 1", 120, () => !guy.IsStickyAnim() && !guy.IsHeartAnim());
		play.Do("press Attack\nwait 1\nrelease Attack\nwait 1");
		Assert.True(guy.IsWhackAnim());
	}

	[Fact]
	public void TheLaserSpendsAShotAndBurnsTheFishInItsBeam()
	{
		// The second argument starts the run with the laser, shown on the HUD as one ammo icon.
		var play = new Play().StartRun(7, true);
		Assert.Contains("Ammo1: sprite Ammo1", play.Do("show UIGame/UICamera/Panel_HUD/Controls_Left"));
		var guy = Play.Find<Guy>("Guy");
		play.Do("press Special\nwait 1\nrelease Special\nwait 45");
		Assert.True(guy.IsLasering());
		// 45 frames after Special the beam is on and the only shot is spent.
		Assert.Equal(0, guy.GetLaserAmmoCount());
		play.Do("wait 120");
		Assert.False(guy.IsLasering());
		Assert.True(Play.Find<GameManager>("GameManager").totalKills > 0);
		// Once the beam is over, the whole output of the show is the single empty-screen line, so
		// not even the ammo icon is left.
		Assert.Equal("show UIGame/UICamera/Panel_HUD/Controls_Left: nothing on screen\n", play.Do("show UIGame/UICamera/Panel_HUD/Controls_Left"));
	}

	[Fact]
	public void RockingOutScoresWhileJohnnyPlaysThePaddle()
	{
		var play = new Play().StartRun(7);
		play.Do("press Celebrate\nwait 1\nrelease Celebrate");
		// 0.8 s into the rock out the banner starts to grow: it is on screen from the next frame.
		string banner = "UIGame/UICamera/Panel_HUD/Anchor_Center/RockOutTweener";
		// Repeat's result is asserted, so the banner's scale tween must start within 40 frames.
		Assert.True(play.Repeat("wait 1", 40, () => Play.Find<TweenScale>(banner).enabled));
		Assert.Contains("sprite ENG_callout_text_paddleguitar_", play.Do("wait 1\nshow " + banner));
		play.Do("wait 40");
		// 40 frames later the rocking out must have scored at least 500.
		Assert.True(Play.Find<GameManager>("GameManager").GetScore() >= 500);
	}

	[Fact]
	public void HitsInQuickSuccessionBuildACombo()
	{
		var play = new Play().StartRun(7);
		var game = Play.Find<GameManager>("GameManager");
		string printed = "";
		// Each round steps right, pauses, and attacks once, for up to 120 rounds, until the combo
		// reaches 2.
		play.Repeat("press Right\nwait 3\nrelease Right\nwait 3\npress Attack\nwait 1\nrelease Attack\nwait 3", 120, () => game.GetHitComboCount() >= 2);
		Assert.True(game.GetHitComboCount() >= 2);
		printed = play.Do("show UIGame/UICamera/Panel_HUD/Anchor_Left/ComboCounter");
		// The ones-digit sprite of the combo counter must match the combo count.
		Assert.Contains("Ones: sprite combo_counter." + game.GetHitComboCount(), printed);
		Assert.Contains("Text_Combo: sprite Text_Combo", printed);
		// 90 frames without a hit take the combo counter off screen.
		Assert.Contains("nothing on screen", play.Do("wait 90\nshow UIGame/UICamera/Panel_HUD/Anchor_Left/ComboCounter"));
	}
}
