// Playing a run: its start, the controls, the enemies, damage and death (jobs.md §4).
using UnityEngine;
using Xunit;

public class RunTests
{
	[Fact]
	public void ARunStartsWithTheHudAndEndsWhenTheSharkCatchesAnIdleJohnny()
	{
		var play = new Play();
		string printed = play.Do(Play.Run + "\nshow UIGame/UICamera/Panel_HUD/Controls_TopRight/Button_Pause");
		Assert.Contains("Loaded scene: Waves", printed);
		Assert.Contains("sprite Button_Pause alpha 1.00", printed);
		Assert.Equal(GameStateManager.GAME_STATE.GAME, GameStateManager.instance.currentGameState);

		printed = play.Do("wait 1200");
		Assert.Equal("Shark", Play.Find<GameManager>("GameManager").GetCauseOfDeath());
		Assert.Contains("UIGame/UICamera/Panel_GameOver/Anchor_Right/Label_Waves: 1 WAVE", printed);
	}

	[Fact]
	public void ThePaddleKillsAFishInFrontOfTheBoatAndScores()
	{
		var play = new Play();
		play.Do(Play.Run);
		var game = Play.Find<GameManager>("GameManager");
		for (int i = 0; i < 20 && game.totalKills == 0; i++)
		{
			play.Do("press Attack\nwait 1\nrelease Attack\nwait 14");
		}
		Assert.True(game.totalKills > 0);
		Assert.True(game.GetScore() > 0);
	}
}
