using UnityEngine;
using System.Collections;

// The flow of a run: starts it once the game scene is ready, counts the sharks and mines met, watches for the
// shark's catch, fades to the game-over screen after a death, fades out and restarts, and posts the run's scores.
// Also holds the hit-stop (time scale and duration) of every successful hit.
public class GameEngine : MonoBehaviour
{
	public float attackScale = 0.2f;
	public float attackScaleDuration = 0.15f;
	public float fadeDuration = 0.5f;

	private GameUpdateManager gameUpdateManager;
	private GameStateManager gameStateManager;
	private GameManager gameManager;
	private MainGame mainGame;
	private FE fe;
	private Days days;
	private Boat boat;
	private SharkMeter sharkMeter;
	private ScreenFlash flash;
	private SfxManager sfxManager;
	private Music music;
	private SeaMineEnemy[] mines;
	private bool[] minesMet;

	private bool runStarted = false;
	private bool runOver = false;
	private bool sharkClose = false;

	public void Start()
	{
		gameUpdateManager = GameObject.Find("GameUpdateManager").GetComponent<GameUpdateManager>();
		gameStateManager = GameStateManager.instance;
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		mainGame = GameObject.Find("MasterGame/MainGame").GetComponent<MainGame>();
		fe = GameObject.Find("UIGame").GetComponent<FE>();
		days = GameObject.Find("DaysPlank").GetComponent<Days>();
		boat = GameObject.Find("Boat").GetComponent<Boat>();
		sharkMeter = GameObject.Find("SharkMeter").GetComponent<SharkMeter>();
		flash = GameObject.Find("Camera").GetComponent<ScreenFlash>();
		sfxManager = SfxManager.instance;
		music = Music.instance;
		StartCoroutine(StartRunWhenReady());
	}

	private IEnumerator StartRunWhenReady()
	{
		yield return StartCoroutine(fe.InitComplete());
		yield return StartCoroutine(gameManager.Initialized());
		while (!gameUpdateManager.IsInitialized())
		{
			yield return null;
		}
		// let the pooled entities made in the managers' Start start too
		yield return null;
		// The game is reset before StartRun, because StartRun sets the state to GAME and starts
		// the first wave.
		gameUpdateManager.Restart();
		StartRun();
	}

	// A run on a restarted game: state GAME, the first wave, the HUD and the music.
	private void StartRun()
	{
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.GAME;
		mainGame.SetInitialCamera();
		mainGame.StartFirstWave();
		fe.ShowHUD();
		days.ShowSurvivePlank();
		music.PlayGameplayMusic();
		runStarted = true;
		runOver = false;
		sharkClose = false;
		// Found again on every run, inactive mines included, so minesMet always holds one flag per
		// pooled mine.
		mines = GameObject.Find("SeaMineEnemyManager").GetComponentsInChildren<SeaMineEnemy>(true);
		minesMet = new bool[mines.Length];
	}

	public void MyUpdate()
	{
		if (!runStarted || runOver || gameStateManager.currentGameState != GameStateManager.GAME_STATE.GAME)
		{
			return;
		}
		bool close = sharkMeter.GetDeltaX() < 0.25f;
		// Counts a shark meeting only on the frame the meter drops below 0.25, not on every frame
		// it stays close.
		if (close && !sharkClose)
		{
			gameManager.MetShark();
		}
		sharkClose = close;
		for (int i = 0; i < mines.Length; i++)
		{
			// A mine counts as met on the frame it turns active. The per-mine flag stops a mine
			// that stays active from counting again.
			if (mines[i].IsActive() && !minesMet[i])
			{
				gameManager.MetMines();
			}
			minesMet[i] = mines[i].IsActive();
		}
		if (!boat.IsBoatAlive())
		{
			FadeOutDeath();
		}
	}

	// After the guy's death: fade, then the game-over screen.
	public void FadeOutDeath()
	{
		// Only the first call fades. MyUpdate calls this on every frame while the boat is dead,
		// and Guy calls it as well.
		if (runOver)
		{
			return;
		}
		runOver = true;
		StartCoroutine(FadeOutDeathHelper());
	}

	private IEnumerator FadeOutDeathHelper()
	{
		yield return StartCoroutine(Fade());
		flash.SetAlpha(0.0f);
		sfxManager.PlayGameoverEvilLaugh();
		fe.EnterGameOver();
	}

	// Fades the game out; when no other scene was asked for meanwhile, a new run begins.
	public void FadeOut()
	{
		StartCoroutine(FadeOutHelper());
	}

	private IEnumerator FadeOutHelper()
	{
		yield return StartCoroutine(Fade());
		flash.SetAlpha(0.0f);
		fe.InputControl_Restart();
	}

	private IEnumerator Fade()
	{
		float start = Time.realtimeSinceStartup;
		// Uses real time, not Time.time, so the fade runs at full speed even while a hit-stop has
		// slowed the game. Alpha goes from 0 to 1 over fadeDuration: 0.25 s into a 0.5 s fade it
		// is 0.5.
		while (Time.realtimeSinceStartup - start < fadeDuration)
		{
			flash.SetAlpha((Time.realtimeSinceStartup - start) / fadeDuration);
			yield return null;
		}
		flash.SetAlpha(1.0f);
	}

	// Everything back to a new run.
	public void Restart()
	{
		gameManager.ResetTodAnimations();
		gameUpdateManager.Restart();
		fe.Restart();
		fe.LeaveGameOver();
		StartRun();
	}

	// The run's score into the local high-score table, its totals into the lifetime totals.
	public void PostScores()
	{
		// Adds to the lifetime totals on every call, so call this once per run.
		GameDataVO gameData = SaveLoadManager.instance.gameData;
		gameData.lifetimeScore += gameManager.GetScore();
		gameData.lifetimeCoins += gameManager.GetCoinCount();
		gameData.gamesPlayed++;
		HighScores.instance.AddScore(new ScoreVO(gameManager.GetTitle(), gameManager.GetScore(), gameManager.GetDays()));
	}
}
