// Pause, restart and quitting a run (jobs.md §4 G21–G23).
using UnityEngine;
using Xunit;

/// <summary>
/// Each case starts a run through Play.Run and opens the pause either from the HUD button path or
/// from the keyboard.
/// </summary>
public class PauseTests
{
	const string Hud = "UIGame/UICamera/Panel_HUD/Controls_TopRight/Button_Pause";
	const string Paused = "UIGame/UICamera/Panel_Paused/Anchor_";

	[Fact]
	public void PauseStopsTimeUntilResumed()
	{
		var play = new Play();
		play.Do(Play.Run);
		string printed = play.Do("click " + Hud + "\nwait 20\nshow UIGame/UICamera/Panel_Paused");
		Assert.Contains("Title_Paused: sprite Title_Paused alpha 1.00", printed);
		Assert.Equal(GameStateManager.GAME_STATE.PAUSE, GameStateManager.instance.currentGameState);
		// A pause sets timeScale to 0 while the state is PAUSE.
		Assert.Equal(0.0f, Time.timeScale);
		// The shark meter's reading must not move during 60 paused frames, which shows that game
		// time has really stopped.
		float shark = Play.Find<SharkMeter>("SharkMeter").GetDeltaX();
		play.Do("wait 60");
		Assert.Equal(shark, Play.Find<SharkMeter>("SharkMeter").GetDeltaX());

		printed = play.Do("click " + Paused + "Right/Button_Resume\nwait 20\nshow UIGame/UICamera/Panel_Paused");
		Assert.Contains("Panel_Paused: nothing on screen", printed);
		Assert.Equal(GameStateManager.GAME_STATE.GAME, GameStateManager.instance.currentGameState);
		Assert.Equal(1.0f, Time.timeScale);
	}

	[Fact]
	public void ASlowDownAskedForDuringThePauseComesWithTheResume()
	{
		var play = new Play();
		play.Do(Play.Run + "\nclick " + Hud + "\nwait 20");
		// A slowdown requested while paused must not lift the scale above 0. The 0.5 only takes
		// effect on resume.
		TimeScaling.SetTimeScale(0.5f);
		play.Do("wait 5");
		Assert.Equal(0.0f, Time.timeScale);
		play.Do("click " + Paused + "Right/Button_Resume\nwait 5");
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void ASlowDownEndsOnTimeAfterLeavingForTheMenu()
	{
		var play = new Play();
		play.Do(Play.Run);
		// The fixed step is read before the slowdown, since both it and timeScale must be back to
		// these values after going to the menu.
		float step = Time.fixedDeltaTime;
		// A slowdown to 0.5 with a second argument of 3.0, started just before the pause.
		TimeScaling.SetTimeScale(0.5f, 3.0f);
		play.Do("click " + Hud + "\nwait 20\nclick " + Paused + "BottomLeft/Button_Back\nwait 20");
		play.Do("click UIGame/UICamera/Panel_ConfirmMain/Anchor_Right/Button_OhImSure\nwait 200");
		Assert.Equal(1.0f, Time.timeScale);
		Assert.Equal(step, Time.fixedDeltaTime);
	}

	[Fact]
	public void TheKeyboardPausesWithoutThePanel()
	{
		var play = new Play();
		// The keyboard Pause enters PAUSE but leaves the pause panel hidden, and a second press
		// returns to GAME.
		play.Do(Play.Run + "\npress Pause\nwait 1\nrelease Pause\nwait 10");
		Assert.Equal(GameStateManager.GAME_STATE.PAUSE, GameStateManager.instance.currentGameState);
		Assert.Contains("nothing on screen", play.Do("show UIGame/UICamera/Panel_Paused"));
		play.Do("press Pause\nwait 1\nrelease Pause\nwait 1");
		Assert.Equal(GameStateManager.GAME_STATE.GAME, GameStateManager.instance.currentGameState);
	}

	[Fact]
	public void ARestartConfirmedStartsAFreshRun()
	{
		var play = new Play();
		play.Do(Play.Run);
		var game = Play.Find<GameManager>("GameManager");
		// Whacks up to 20 times until something has scored, and the next assertion checks that it
		// did.
		play.Repeat(Play.Whack, 20, () => game.GetScore() > 0);
		Assert.True(game.GetScore() > 0);
		play.Do("click " + Hud + "\nwait 20\nclick " + Paused + "TopRight/Button_Restart\nwait 20");
		Assert.Contains("Title_Restart", play.Do("show UIGame/UICamera/Panel_ConfirmRestart"));
		play.Do("click UIGame/UICamera/Panel_ConfirmRestart/Anchor_Right/Button_OhImSure\nwait 100");
		// The confirmed restart must clear both the score and the kill count on the same
		// GameManager instance.
		Assert.Equal(0, game.GetScore());
		Assert.Equal(0, game.totalKills);
		// The time of day starts again with the new run.
		Assert.True(GameObject.Find("TOD_Control").animation["Take 001"].time < 4.0f);
		Assert.Equal(GameStateManager.GAME_STATE.GAME, GameStateManager.instance.currentGameState);
		Assert.Equal(1.0f, Time.timeScale);
	}

	[Fact]
	public void BackFromTheConfirmationReturnsToThePause()
	{
		var play = new Play();
		play.Do(Play.Run + "\nclick " + Hud + "\nwait 20\nclick " + Paused + "BottomLeft/Button_Back\nwait 20");
		// Back on the main-menu confirmation returns to the pause panel, still in the PAUSE state.
		string printed = play.Do("click UIGame/UICamera/Panel_ConfirmMain/Anchor_BottomLeft/Button_Back\nwait 20\nshow UIGame/UICamera/Panel_Paused");
		Assert.Contains("Title_Paused: sprite Title_Paused alpha 1.00", printed);
		Assert.Equal(GameStateManager.GAME_STATE.PAUSE, GameStateManager.instance.currentGameState);
	}

	[Fact]
	public void QuittingToTheMainMenuLoadsTheMenu()
	{
		var play = new Play();
		play.Do(Play.Run + "\nclick " + Hud + "\nwait 20\nclick " + Paused + "BottomLeft/Button_Back\nwait 20");
		// The show runs in the same Do, 200 frames after confirming, so the menu's title must
		// already be drawn.
		string printed = play.Do("click UIGame/UICamera/Panel_ConfirmMain/Anchor_Right/Button_OhImSure\nwait 200\nshow UIMenu/UICamera/Panel/Intro");
		Assert.Contains("Loaded scene: Scene01", printed);
		Assert.Contains("label \"TOUCH TO START\"", printed);
		// The game objects are gone and time runs at full speed again.
		Assert.Null(GameObject.Find("UIGame"));
		Assert.Equal(1.0f, Time.timeScale);
	}
}
