// Playing a run: its start, the controls, the enemies, damage and death (jobs.md §4).
using UnityEngine;
using Xunit;

public class RunTests
{
	[Fact]
	public void ARunStartsWithJohnnyAwakeAndTheHudShown()
	{
		var play = new Play();
		string printed = play.Do(Play.Run + "\nshow UIGame/UICamera/Panel_HUD");
		Assert.Contains("Loaded scene: Waves", printed);
		Assert.Contains("sprite Button_Pause alpha 1.00", printed);
		Assert.Contains("Hearts/Heart_1/Sprite: sprite heart alpha 1.00", printed);
		Assert.DoesNotContain("Hearts/Heart_2/Sprite", printed);
		Assert.Contains("ControlButton_Attack: sprite ControlButton_Attack", printed);
		Assert.DoesNotContain("ControlButton_Super", printed);
		Assert.Equal(GameStateManager.GAME_STATE.GAME, GameStateManager.instance.currentGameState);
		Assert.False(Play.Find<Guy>("Guy").IsWakeUpAnim());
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
