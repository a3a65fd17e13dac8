// The game-over screen (jobs.md §5 E1–E8), for a player past the tutorials.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Most cases end a run through Dead, then click objects on the game-over panel by their full paths
/// and scan what the frames printed.
/// </summary>
public class GameOverTests
{
	/// <summary>
	/// Each case appends an anchor name (Top, Right, Left, Center, TopRight, BottomLeft,
	/// BottomRight) and the object path below it to form the full path of the panel object.
	/// </summary>
	const string Over = "UIGame/UICamera/Panel_GameOver/Anchor_";

	// A run that ends by damage, then the tally.
	static Play Dead(out string printed, RuntimePlatform platform = RuntimePlatform.LinuxPlayer, bool laser = false)
	{
		// The laser flag goes straight to StartRun, and only the restart case sets it.
		var play = Play.Veteran(platform).StartRun(1, laser);
		var guy = Play.Find<Guy>("Guy");
		// Waits in 10-frame steps, at most 100 of them, until the character reports itself dead,
		// so the run has ended before the tally starts.
		play.Repeat("wait 10", 100, () => guy.IsDead());
		// The 400 frames after death let the tally play out, and everything printed in them is
		// handed back for the assertions.
		printed = play.Do("wait 400");
		return play;
	}

	[Fact]
	public void GameOverBanksTheCoinsTalliesTheRunAndPostsTheScore()
	{
		var play = Dead(out string printed);
		var game = Play.Find<GameManager>("GameManager");
		Assert.Equal(GameStateManager.GAME_STATE.DEATH, GameStateManager.instance.currentGameState);
		// The opening quote is included but not a closing one, so only the start of the
		// upper-cased title has to match.
		Assert.Contains(Over + "Top/Label_Title: \"" + game.GetTitle().ToUpper(), printed);
		Assert.Contains(Over + "Right/Label_Waves: 1 WAVE", printed);
		// The "#,0" format adds group separators, so a score of 12345 is expected as "12,345"
		// under a culture that groups with commas.
		Assert.Contains(Over + "Right/Label_Score: " + game.GetScore().ToString("#,0"), printed);
		Assert.Contains(Over + "Left/Medals/MedalsIdle/Medal_C: sprite Medal_C", play.Do("show UIGame/UICamera/Panel_GameOver/Anchor_Left"));
		// The coins of the run must now be in the save, the single game must be counted, and the
		// score must head the high-score list.
		Assert.Equal(game.GetCoins(), Play.Saved.coins);
		Assert.Equal(1, Play.Saved.gamesPlayed);
		Assert.Equal(game.GetScore(), Play.Saved.highScores[0].score);
		// The coins are compared once more on what Reload returns, not only on the saved object
		// already in use.
		Assert.Equal(game.GetCoins(), play.Reload().coins);
	}

	[Fact]
	public void TheAdvanceButtonSpeedsUpTheTally()
	{
		var play = Play.Veteran().StartRun(1);
		play.Do("press Celebrate\nwait 1\nrelease Celebrate\nwait 60");
		// The rocking out has to lift the score above 3500 before the run ends, so the tally has a
		// large sum to count through.
		Assert.True(Play.Find<GameManager>("GameManager").GetScore() > 3500);
		play.Repeat("wait 10", 100, () => GameStateManager.instance.currentGameState == GameStateManager.GAME_STATE.DEATH);
		string printed = play.Do("click " + Over + "Center/AdvanceCounters\nwait 400");
		// Over the 400 frames after the AdvanceCounters click, the printed output may hold only
		// one score-label line.
		Assert.Single(printed.Split('\n').Where(line => line.StartsWith(Over + "Right/Label_Score: ")));
	}

	[Fact]
	public void RestartFromGameOverStartsANewRun()
	{
		var play = Dead(out _, laser: true);
		string printed = play.Do("click " + Over + "TopRight/Button_Restart\nwait 120");
		// After the restart the state is GAME again and the score is back to 0.
		Assert.Equal(GameStateManager.GAME_STATE.GAME, GameStateManager.instance.currentGameState);
		Assert.Equal(0, Play.Find<GameManager>("GameManager").GetScore());
		// The title line only has to be printed at some point in those 120 frames, while the panel
		// itself must end up off screen.
		Assert.Contains(Over + "Top/Label_Title: ", printed);
		Assert.Contains("Panel_GameOver: nothing on screen", play.Do("show UIGame/UICamera/Panel_GameOver"));
		// The new run's laser shot is taken from the save when that run is restarted from the pause.
		play.Do("press Special\nwait 1\nrelease Special\nwait 10\nclick UIGame/UICamera/Panel_HUD/Controls_TopRight/Button_Pause\nwait 20");
		play.Do("click UIGame/UICamera/Panel_Paused/Anchor_TopRight/Button_Restart\nwait 20\nclick UIGame/UICamera/Panel_ConfirmRestart/Anchor_Right/Button_OhImSure\nwait 20");
		// One laser shot was spent with Special before this pause restart, yet the save holds 2.
		Assert.Equal(2, Play.Saved.ammoLaser);
	}

	[Fact]
	public void BackGoesToTheTitle()
	{
		var play = Dead(out _);
		// The show command runs in the same Do as the click, so its lines are part of printed
		// along with the scene-load line.
		string printed = play.Do("click " + Over + "BottomLeft/Button_Back\nwait 200\nshow UIMenu/UICamera/Panel/Intro");
		Assert.Contains("Loaded scene: Scene01", printed);
		Assert.Contains("label \"TOUCH TO START\"", printed);
	}

	[Fact]
	public void TheShopButtonOpensTheMenuOnTheShop()
	{
		var play = Dead(out _);
		string printed = play.Do("click " + Over + "BottomRight/Button_Shop\nwait 200\nshow UIMenu/UICamera/Panel/ShopSelect");
		Assert.Contains("Title_Shop: sprite Title_Shop alpha 1.00", printed);
	}

	[Fact]
	public void TheCollectionButtonOpensTheMenuOnTheTreasures()
	{
		var play = Dead(out _);
		string printed = play.Do("click " + Over + "Right/Button_Collection\nwait 200\nshow UIMenu/UICamera/Panel/Treasures");
		Assert.Contains("Title_Treasures", printed);
	}

	[Fact]
	public void TheLeaderboardsOpenOnAPhone()
	{
		var play = Dead(out _, RuntimePlatform.Android);
		// On Android the leaderboard button prints the library call.
		Assert.Contains("HeyzapLib.showLeaderboards", play.Do("click " + Over + "BottomRight/Button_Heyzap\nwait 5"));
		// A second death run on the default Linux player must print no line naming that library
		// when the same button is clicked.
		Assert.DoesNotContain("Heyzap", Dead(out _).Do("click " + Over + "BottomRight/Button_Heyzap\nwait 5"));
	}
}
