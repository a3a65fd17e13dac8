// Playing a run: its start, the controls, the enemies, damage and death (jobs.md §4).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives runs through Play: a test starts a game, often through StartRun with a chosen heart
/// count, then steps frames with wait and input commands and checks objects found by name or the
/// HUD text that show prints. Enemies are sent one at a time through their managers, using the
/// first entry of each tuning list, and Quiet stops the waves' spawning so that only what a test
/// sends arrives. Loops built on Repeat give each event a bounded number of frames before the
/// assert fails.
/// </summary>
public class RunTests
{
	/// <summary>
	/// Read anew from the scene's GameTuning on each use, so it follows the scene of the Play now
	/// running.
	/// </summary>
	static VOTuning Tuning { get { return Play.Find<GameTuning>("GameTuning").valueObjectTuning; } }

	// No more spawns from the waves: only what a test sends comes.
	static bool Quiet()
	{
		// Returns true so it can stand first in a Repeat condition joined with &&: each check of
		// the condition turns the five managers' spawning off before the real test is read.
		foreach (string manager in new[] { "JellyfishManager", "PiranhaManager", "PufferfishManager", "SeagullManager", "SeaMineEnemyManager" })
		{
			Play.Find<EntityManagerBase>(manager).SetSpawnEnabled(false);
		}
		return true;
	}

	/// <summary>
	/// Finds the named child under the entity, such as PufferfishAnims/puffer_puff, and reports
	/// whether its sprite animation is playing; a missing child throws instead of giving false.
	/// </summary>
	static bool Playing(Component entity, string anim)
	{
		return entity.transform.Find(anim).GetComponent<CharSpriteAnimation>().isPlaying;
	}

	[Fact]
	public void ARunStartsWithJohnnyAwakeAndTheHudShown()
	{
		var play = new Play();
		// With the default save, the HUD must show one heart sprite and the attack button, and no
		// super button.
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
		// Up to 20 whacks of 15 frames each, 300 frames in all, give a fish time to come in front
		// of the paddle; the asserts below still fail if none came.
		play.Repeat(Play.Whack, 20, () => game.totalKills > 0);
		Assert.True(game.totalKills > 0);
		Assert.True(game.GetScore() > 0);
	}

	[Fact]
	public void AJumpLiftsTheBoatAndItLandsAgain()
	{
		var play = new Play().StartRun(7);
		var boat = Play.Find<Boat>("Boat");
		// Three frames into holding Up, the fall speed is positive; the landing is then awaited
		// for up to 90 single frames.
		play.Do("press Up\nwait 3");
		Assert.True(boat.GetBoatFallSpeed() > 0.0f);
		play.Do("release Up");
		Assert.True(play.Repeat("wait 1", 90, () => boat.IsOnWater() && !boat.IsJumping()));
	}

	[Fact]
	public void OnAPhoneTheBoatTiltsWithTheDeviceAsTheScreenIsTurned()
	{
		var play = new Play(platform: RuntimePlatform.Android);
		play.Do(Play.Run + "\ntilt 0 0.5 -0.8\nwait 30");
		// DeltaAngle maps eulerAngles.z into -180..180, so a lean read as 335 degrees counts as
		// -25 and passes, while turning to LandscapeRight must flip it past +20.
		Assert.True(Mathf.DeltaAngle(0.0f, GameObject.Find("Boat").transform.eulerAngles.z) < -20.0f);
		play.Do("orient LandscapeRight\nwait 30");
		Assert.True(Mathf.DeltaAngle(0.0f, GameObject.Find("Boat").transform.eulerAngles.z) > 20.0f);
	}

	[Fact]
	public void AJellyfishZapsJohnny()
	{
		var play = new Play().StartRun(7);
		var guy = Play.Find<Guy>("Guy");
		// One jellyfish, from the first tuning entry.
		Play.Find<JellyfishManager>("JellyfishManager").SendSingle(Tuning.jellyfishVOs[0]);
		bool zapped = false;
		// Up to 60 rounds: six frames watching for the zap, then a one-frame stroke right to move
		// the boat; the loop ends once a round sees the zap.
		for (int i = 0; i < 60 && !zapped; i++)
		{
			zapped = play.Repeat("wait 1", 6, () => guy.IsZapAnim());
			play.Do("press Right\nwait 1\nrelease Right");
		}
		Assert.True(zapped);
		// StartRun gave 7 hearts, so any damage leaves fewer.
		Assert.True(guy.GetCurrentHealth() < 7);
		// The lost heart shrinks away from the HUD.
		Assert.DoesNotContain("Hearts/Heart_6/Sprite", play.Do("wait 15\nshow UIGame/UICamera/Panel_HUD/Controls_TopLeft/Hearts"));
	}

	[Fact]
	public void APufferfishPuffsUpNearTheBoat()
	{
		var play = new Play().StartRun(7);
		var manager = Play.Find<PufferfishManager>("PufferfishManager");
		manager.SendSingle(Tuning.pufferfishVOs[0]);
		// First throws if no pufferfish is active right after the send.
		Pufferfish puffer = manager.GetComponentsInChildren<Pufferfish>().First(p => p.IsActive());
		Assert.True(play.Repeat("wait 1", 400, () => Playing(puffer, "PufferfishAnims/puffer_puff")));
	}

	[Fact]
	public void ASeagullPoopsOnJohnny()
	{
		var play = new Play().StartRun(7);
		var guy = Play.Find<Guy>("Guy");
		var gulls = Play.Find<SeagullManager>("SeagullManager");
		// The z of each seagull's poop child, in child order; Assert.Equal on the arrays also
		// needs the same count and order.
		Func<float[]> poopDepths = () => gulls.GetComponentsInChildren<Seagull>().Select(g => g.transform.Find("Seagull Poop").position.z).ToArray();
		float[] depths = poopDepths();
		bool pooped = false;
		for (int i = 0; i < 3 && !pooped; i++)
		{
			gulls.SendSingle(Tuning.seagullVOs[0]);
			// Quiet runs on every check, so no other enemy comes during the 300 frames; each of
			// the three tries sends one more seagull.
			pooped = play.Repeat("wait 1", 300, () => Quiet() && guy.IsPoopedOn());
		}
		Assert.True(pooped);
		// The poop keeps its depth, as the seagulls drop it and are sent again.
		Assert.Equal(depths, poopDepths());
	}

	[Fact]
	public void ASeaMineExplodesUnderTheBoat()
	{
		var play = new Play().StartRun(7);
		var manager = Play.Find<SeaMineEnemyManager>("SeaMineEnemyManager");
		for (int i = 0; i < 4; i++)
		{
			manager.SendSingle(Tuning.seaMineVOs[0]);
		}
		SeaMineEnemy mine = manager.GetComponentsInChildren<SeaMineEnemy>().First(m => m.IsActive());
		// Each mine that comes is met, and four of them earn their title.
		play.Do("wait 1");
		Assert.Equal("MINESWEEPER COOL SHADES", Play.Find<GameManager>("GameManager").GetTitle());
		Assert.True(play.Repeat("wait 1", 400, () => Playing(mine, "explosionAnim/explosion_anim")));
	}

	[Fact]
	public void JohnnyDiesWhenHisHeartsRunOut()
	{
		// One heart and no input: the run goes on alone until something kills Johnny, within 1500
		// frames.
		var play = new Play().StartRun(1);
		var guy = Play.Find<Guy>("Guy");
		Assert.True(play.Repeat("wait 1", 1500, () => guy.IsDead()));
		string cause = Play.Find<GameManager>("GameManager").GetCauseOfDeath();
		// The cause must be one of these four, so a death by the shark fails here.
		Assert.Contains(cause, new[] { "piranha", "jelly", "puffer", "mine" });
		Assert.Contains("Panel_GameOver/Anchor_Top/Label_Title", play.Do("wait 200"));
	}

	[Fact]
	public void TheHudMakesRoomForTheAdBannerUntilAdsAreRemoved()
	{
		var play = new Play();
		play.Do(Play.Run);
		// Read with the default save; the second Play sets removeAds between menu and start, so
		// the button is read after the same steps in both and must sit 50 units higher without the
		// banner.
		float withAds = GameObject.Find("UIGame/UICamera/Panel_HUD/Controls_TopRight/Button_Pause").transform.localPosition.y;
		play = new Play();
		play.Do(Play.Menu);
		Play.Saved.removeAds = true;
		play.Do(Play.Start);
		Assert.Equal(withAds + 50.0f, GameObject.Find("UIGame/UICamera/Panel_HUD/Controls_TopRight/Button_Pause").transform.localPosition.y);
	}
}
