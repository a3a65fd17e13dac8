// The shark, the waves and the time of day (jobs.md §4 G17–G19).
using System.Linq;
using Xunit;

/// <summary>
/// Follows a run over time: one left alone until the shark ends it, strokes right that widen the
/// shark meter's gap, and Fight loops that carry a run through a wave, its reward chest and the day
/// count. Progress is read from GameManager's wave and day counters and from chests and coins found
/// under their managers.
/// </summary>
public class SharkWavesTests
{
	[Fact]
	public void TheSharkCatchesAJohnnyWhoDoesNotRow()
	{
		var play = new Play();
		play.Do(Play.Run);
		// 1300 frames with no input; the game over panel then names the single wave reached.
		string printed = play.Do("wait 1300");
		Assert.Equal("shark", Play.Find<GameManager>("GameManager").GetCauseOfDeath());
		Assert.True(Play.Find<Guy>("Guy").IsCaughtByShark());
		Assert.Contains("UIGame/UICamera/Panel_GameOver/Anchor_Right/Label_Waves: 1 WAVE", printed);
	}

	[Fact]
	public void RowingAheadKeepsTheSharkBack()
	{
		var play = new Play().StartRun(7);
		var meter = Play.Find<SharkMeter>("SharkMeter");
		float before = meter.GetDeltaX();
		for (int i = 0; i < 20; i++)
		{
			// Twenty strokes of six frames each, 120 frames in all.
			play.Do("press Right\nwait 3\nrelease Right\nwait 3");
		}
		Assert.True(meter.GetDeltaX() > before);
		Assert.True(Play.Find<Boat>("Boat").GetBoatSpeed() < 0.0f);
	}

	[Fact]
	public void WavesEndInARewardChestAndTheDaysGoBy()
	{
		var play = new Play().StartRun(7);
		var game = Play.Find<GameManager>("GameManager");
		var guy = Play.Find<Guy>("Guy");
		var chests = Play.Find<ChestManager>("ChestManager");
		// Fight is 22 frames; it repeats at most 80 times until any chest under ChestManager is
		// active.
		play.Repeat(Play.Fight, 80, () => chests.GetComponentsInChildren<Chest>().Any(c => c.IsActive()));
		Assert.Equal(1, game.GetWave());
		Assert.Contains("BonusRoundBanner: sprite ENG_bonus_round alpha 1.00", play.Do("wait 20\nshow UIGame/UICamera/Panel_HUD/Anchor_Center/BonusRoundBanner"));
		// During the bonus round, show finds nothing of the shark meter on screen.
		Assert.Contains("nothing on screen", play.Do("show UIGame/UICamera/Panel_HUD/Controls_Top/SharkMeter"));
		play.Repeat(Play.Fight, 40, () => guy.DidOpenChest());
		Assert.True(guy.DidOpenChest());
		play.Repeat("wait 1", 300, () => game.GetWave() == 2);
		Play.CoinsAtTheSurface();
		Assert.Equal(2, game.GetWave());
		// The banner fades out over its half second, as it faded in.
		Assert.Contains("BonusRoundBanner: sprite ENG_bonus_round alpha 0.9", play.Do("wait 1\nshow UIGame/UICamera/Panel_HUD/Anchor_Center/BonusRoundBanner"));
		Assert.Equal(2, game.GetDays());
	}

	[Fact]
	public void TheFirstDayBringsTheMilestoneCoin()
	{
		var play = new Play().StartRun(7);
		var game = Play.Find<GameManager>("GameManager");
		var coins = Play.Find<PopCanManager>("PopCanManager");
		// A day is 20 s: the first is counted at its end, within 25 s of play.
		play.Repeat(Play.Fight, 25, () => game.GetDays() >= 1);
		Assert.Equal(1, game.GetDays());
		play.Do("wait 2");
		// The milestone coin is told from the others by its x scale of 2, two frames after the day
		// is counted.
		Assert.Contains(coins.GetComponentsInChildren<PopCan>(), coin => coin.IsActive() && coin.transform.localScale.x == 2.0f);
	}
}
