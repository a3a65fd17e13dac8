/*
 * Runs the game-over panel while the game state is DEATH. Update writes the title, then counts
 * coins, waves and score up on their labels with a sound per visible change, then shows a rank
 * medal and, if tutorials are unfinished, the game-over tutorial. A shared intermissionTime
 * timestamp paces this: there is a six-second wait before counting and a half-second pause after
 * each stat finishes. Alongside this, received stickies fade in and out on a fixed cycle, and
 * scores are posted once until Restart. The Input_ methods fade out and choose the next scene or
 * panel.
 */
using UnityEngine;

public class DeathScreen : MonoBehaviour {
	
	public StickyIconDeathscreenManager stickyIcons;
	
	private GameManager gameManager;
	private SfxManager sfxManager;
	private GameEngine gameEngine;
	private GameStateManager gameStateManager;
	private SaveLoadManager saveLoadManager;
	private StickyManager stickyManager;
	private FETutorial feTutorial;
	
	private Transform myTransform;
	
	private Renderer deathSkullRenderer;
	
	private UISlicedSprite medalA;
	private UISlicedSprite medalB;
	private UISlicedSprite medalC;
	private UISlicedSprite medalS;
	private UISlicedSprite medalSS;
	
	
	private TweenScale medalsTween;
	private TweenScale medalsTweenIdle;
	
	
	
	private UILabel titleLabel;
	private UILabel wavesLabel;
	private UILabel scoreLabel;
	private UILabel coinsLabel;
	
	private bool isTallyStarted;
	/// <summary>
	/// Pause after any stage restamps intermissionTime, before the next stage may run.
	/// </summary>
	private float intermissionDelay = 0.5f;
	private float intermissionTime;
	
	/// <summary>
	/// Values shown so far, each raised by its rate once per frame. They are floats so waves can
	/// climb by 0.1 a frame and change the label only when the whole part changes.
	/// </summary>
	private float wavesDisplay;
	private float wavesDisplayRate;
	private float initialWavesRate = 0.1f;
	
	private float coinsDisplay;
	private float coinsDisplayRate;
	private float initialCoinsRate = 2.0f;
	
	private float scoreDisplay;
	private float scoreDisplayRate;
	private float initialScoreRate = 1750.0f;
	
	/// <summary>
	/// Time at which the current sticky fades out; any value of 0 or below means none is scheduled.
	/// </summary>
	private float nextStickyTime;
	private float nextStickyFadeTime;
	private float stickyDisplayInterval = 3.0f; 
	
	private bool rankShown;
	private bool tutorialShown;
		
	private TouchScreenKeyboard keyboard;
	private TouchScreenKeyboard keyboardPassword;
	
	private StickyIconDeathscreenManager stickyIconManager;
	
	private int keyboardMaxChar;
	
	private bool showFacebook = false;
	private bool postedScores = false;
	
	/// <summary>
	/// Children are found by fixed paths under the panel, so a missing child makes GetComponent
	/// throw here. The tutorial object may be absent, so Update searches for it again later.
	/// </summary>
	public void Awake() {
		myTransform = transform;
		
		medalA = myTransform.FindChild("Anchor_Left/Medals/MedalsIdle/Medal_A").GetComponent<UISlicedSprite>();
		medalB = myTransform.FindChild("Anchor_Left/Medals/MedalsIdle/Medal_B").GetComponent<UISlicedSprite>();
		medalC = myTransform.FindChild("Anchor_Left/Medals/MedalsIdle/Medal_C").GetComponent<UISlicedSprite>();
		medalS = myTransform.FindChild("Anchor_Left/Medals/MedalsIdle/Medal_S").GetComponent<UISlicedSprite>();
		medalSS = myTransform.FindChild("Anchor_Left/Medals/MedalsIdle/Medal_SS").GetComponent<UISlicedSprite>();
		
		medalsTween = myTransform.FindChild("Anchor_Left/Medals").GetComponent<TweenScale>();
		medalsTweenIdle = myTransform.FindChild("Anchor_Left/Medals/MedalsIdle").GetComponent<TweenScale>();
		
		titleLabel = myTransform.FindChild("Anchor_Top/Label_Title").GetComponent<UILabel>();
		
		wavesLabel = myTransform.FindChild("Anchor_Right/Label_Waves").GetComponent<UILabel>();
		scoreLabel = myTransform.FindChild("Anchor_Right/Label_Score").GetComponent<UILabel>();
		coinsLabel = myTransform.FindChild("Anchor_Right/Label_Coins").GetComponent<UILabel>();
		
		stickyIconManager = GetComponentInChildren<StickyIconDeathscreenManager>();
		gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
		gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
		stickyManager = GameObject.Find("StickyManager").GetComponent<StickyManager>();
		
		GameObject tutorialGo = GameObject.Find("UITutorial");
		if(tutorialGo != null)
			feTutorial = tutorialGo.GetComponent<FETutorial>();
		
	}

	public void Start() {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		saveLoadManager = SaveLoadManager.instance;
		sfxManager = SfxManager.instance;
		
		
		
		Restart();
	}
	
	/// <summary>
	/// Restores the state that Update and SkipItemScroll consume. Because SkipItemScroll multiplies
	/// the rates, resetting them here also undoes any earlier skip.
	/// </summary>
	public void Restart() {
		
		showFacebook = false;
		postedScores = false;
		titleLabel.text = string.Empty;
		wavesLabel.text = string.Empty;
		scoreLabel.text = string.Empty;
		coinsLabel.text = string.Empty;
		wavesDisplay = 0.0f;
		coinsDisplay = 0.0f;
		scoreDisplay = 0.0f;
		
		wavesDisplayRate = initialWavesRate;
		coinsDisplayRate = initialCoinsRate;
		scoreDisplayRate = initialScoreRate;
		isTallyStarted = false;
		nextStickyTime = 0.0f;
		stickyDisplayInterval = 3;
		intermissionTime = 0;
		medalA.enabled = false;
		medalB.enabled = false;
		medalC.enabled = false;
		medalS.enabled = false;
		medalSS.enabled = false;
		rankShown = false;
		tutorialShown = false;
	}

	public void Update() {
		
		if(gameStateManager.currentGameState == GameStateManager.GAME_STATE.DEATH) {
			
			// While showFacebook is true only the score posting below runs.
			if(!showFacebook) {
				
				titleLabel.text = "\"" + gameManager.GetTitle() + "\"";
	
				//--------------------------------------------------------
				//Tallying stats logic
				//--------------------------------------------------------
				
				if(!isTallyStarted && (intermissionTime == 0 || intermissionTime + 6.0f > Time.time))	{
					//let a total of X seconds ellapse before allowing the tally to start
					if(intermissionTime == 0) {
						intermissionTime = Time.time;
					}
				} else {
					// The stages form an else-if chain that does one step per frame, and a stage
					// runs only once every stage before it is done. When a stat's display reaches
					// the game value, its Tally method restamps intermissionTime, which pauses the
					// chain for intermissionDelay.
					if(!isTallyStarted) {
						isTallyStarted = true;
					} else if(intermissionTime + intermissionDelay < Time.time && coinsDisplay < gameManager.GetCoins()) {
						//wait for X seconds ellapse between each tally
						TallyCoins();
					} else if (intermissionTime + intermissionDelay < Time.time && gameManager.GetCoins() == 0 && coinsLabel.text != "0") {
						// A total of zero never enters its counting branch, so it is written once
						// as "0" with its sound and restamps the timer. The label check stops this
						// from repeating and lets the chain move on.
						coinsLabel.text = "0";
						sfxManager.PlayCoinCollect();
						intermissionTime = Time.time;
					}
					
					else if(intermissionTime + intermissionDelay < Time.time && wavesDisplay < gameManager.GetWave()) {
						TallyWaves();
					}  else if(intermissionTime + intermissionDelay < Time.time && gameManager.GetWave() == 0 && wavesLabel.text !="0 WAVES") {
						wavesLabel.text = "0 WAVES";
						sfxManager.PlayGameoverTallyDays();
						intermissionTime = Time.time;
					}
					
					else if(intermissionTime + intermissionDelay < Time.time && scoreDisplay < gameManager.GetScore()) {
						TallyScore();
					} else if(intermissionTime + intermissionDelay < Time.time && gameManager.GetScore() == 0 && scoreLabel.text != "0") {
						scoreLabel.text = "0";
						sfxManager.PlaySfxDoot();
						intermissionTime = Time.time;
					}
					
					else if(intermissionTime + intermissionDelay < Time.time && !rankShown) {
						
						// The medal group tween replays from its start, and every medal is hidden
						// before exactly one is enabled. Rank 4 shows SS, 3 shows S, 2 shows A, 1
						// shows B, and any other value shows C.
						medalsTween.Reset();
						medalsTween.Play(true);
						
						int rank = gameManager.GetRank(); 
						
						medalSS.enabled = false;
						medalS.enabled = false;
						medalA.enabled = false;
						medalB.enabled = false;
						medalC.enabled = false;
						
						switch(rank) {
						case 4:
							medalSS.enabled = true;
							break;
						case 3:
							medalS.enabled = true;
							break;
						case 2:
							medalA.enabled = true;
							break;
						case 1:
							medalB.enabled = true;
							break;
						default:
							medalC.enabled = true;
							break;
						}
						
						rankShown = true;
						
					} else if(!saveLoadManager.gameData.tutorialsComplete && !tutorialShown && intermissionTime + intermissionDelay + 1.0f < Time.time) {
						
						// The tutorial object is searched for again in case it did not exist at
						// Awake; this stage waits one second beyond the usual delay. If the object
						// is still absent, the tutorial is skipped but still marked shown, so the
						// search is not repeated.
						if(feTutorial == null) {
							GameObject tutorialGo = GameObject.Find("UITutorial");
							if(tutorialGo != null)
								feTutorial = tutorialGo.GetComponent<FETutorial>();
						}
						
						if(feTutorial != null)
							feTutorial.GameOverTutorial();
						
						tutorialShown = true;
					}
				}
				
				
				//--------------------------------------------------------
				//Sticky display logic
				//--------------------------------------------------------
				if(nextStickyFadeTime > 0 && nextStickyFadeTime <= Time.time) {
					// Fades out whatever sticky the manager reports as current, then sets -1 so
					// this runs once per cycle.
					stickyIconManager.FadeOut(stickyManager.GetCurrentReceivedSticky());	
					nextStickyFadeTime = -1;
				}
				
				// Restart sets nextStickyTime to 0, so the first sticky appears on the first death
				// frame. With an interval of 3, a sticky fades in at t, fades out at about t+2.01,
				// and the next one fades in at t+3.
				if(nextStickyTime <= Time.time) {
					//time to display and/or fade a new sticky
					stickyIconManager.FadeIn(stickyManager.GetNextReceivedSticky());
					
					nextStickyTime = Time.time + stickyDisplayInterval;
					nextStickyFadeTime = Time.time + stickyDisplayInterval * 0.67f;
				}
				
				
			
			}
			
			// Posting happens once per death screen, even while showFacebook is true; only Restart
			// clears the flag.
			if(!postedScores) {
				gameEngine.PostScores();
				postedScores = true;
			}
			
		}
	}
	
	/// <summary>
	/// Example: 3 waves at 0.1 per frame reach 1 after ten frames, so the label runs 0 WAVES, 1
	/// WAVE, 2 WAVES, 3 WAVES with a sound only at each change. An overshoot is clamped and
	/// restamps intermissionTime, which ends this stage.
	/// </summary>
	public void TallyWaves() {
		wavesDisplay+=wavesDisplayRate;
		if(wavesDisplay > gameManager.GetWave()) {
			wavesDisplay = gameManager.GetWave();
			intermissionTime = Time.time;
		}
		
		string oldText = wavesLabel.text;
		wavesLabel.text = Mathf.FloorToInt(wavesDisplay).ToString("n0")+" " + (Mathf.FloorToInt(wavesDisplay) == 1 ? "WAVE" : "WAVES");
		if(wavesLabel.text != oldText)
			sfxManager.PlayGameoverTallyDays();
	}
	
	/// <summary>
	/// Coins rise by 2 a frame, so 5 coins show 2, 4, then 5 after clamping. The "n0" format shows
	/// a whole number with thousands separators, and the sound plays only when that text changes.
	/// </summary>
	public void TallyCoins() {
		coinsDisplay+=coinsDisplayRate;
		if(coinsDisplay > gameManager.GetCoins()) {
			coinsDisplay = gameManager.GetCoins();
			intermissionTime = Time.time;
		}
		
		
		string oldText = coinsLabel.text;
		coinsLabel.text = coinsDisplay.ToString("n0") ;
		if(coinsLabel.text != oldText)
			sfxManager.PlayCoinCollect();
	}
	
	public void TallyScore() {
		// The int overload of Random.Range adds 0 to 9 on top of the rate, so the score climbs by
		// 1750 to 1759 a frame until clamped.
		scoreDisplay+=scoreDisplayRate + Random.Range(0, 10);
		if(scoreDisplay > gameManager.GetScore()) {
			scoreDisplay = gameManager.GetScore();
			intermissionTime = Time.time;
		}
		
		
		string oldText = scoreLabel.text;
		scoreLabel.text = scoreDisplay.ToString("n0");
		if(scoreLabel.text != oldText)
			sfxManager.PlaySfxDoot();
	} 
	
	public void HideStickies() {
		
		stickyIconManager.Hide();
	}

	/// <summary>
	/// While in the DEATH state, each call writes the same fixed PlayerPrefs string.
	/// </summary>
	public void MyUpdate() {
		
		if(gameStateManager.currentGameState == GameStateManager.GAME_STATE.DEATH)
			PlayerPrefs.SetString ("GetFacebookStatus", "getfacebookstatus");
		
	}
	
	/// <summary>
	/// Speeds up the remaining counts per frame: coins go from 2 to 20, waves from 0.1 to 0.2 and
	/// score from 1750 to 175000. The random 0 to 9 added to the score is not scaled. Repeated
	/// calls compound until Restart.
	/// </summary>
	public void SkipItemScroll() {
		coinsDisplayRate*=10;
		wavesDisplayRate*=2;
		scoreDisplayRate*=100;
		
	}
	
	/// <summary>
	/// Only this button sets the game state itself. Restart only fades out, while Collections and
	/// Store also name the panel to open in the main menu scene.
	/// </summary>
	public void Input_MainMenu() {
		gameEngine.FadeOut();
		GameStateManager.instance.currentGameState = GameStateManager.GAME_STATE.MAIN_MENU;
		SceneLoadManager.instance.requestedScene = SceneLoadManager.SCENE.MAIN_MENU;
	}
	
	public void Input_Restart() {
		gameEngine.FadeOut();
		
	}
	
	public void Input_Collections() {
		gameEngine.FadeOut();
		
		SceneLoadManager sceneLoadManager =  SceneLoadManager.instance;
		sceneLoadManager.targetPanel = "CollectionPanel";
		sceneLoadManager.requestedScene = SceneLoadManager.SCENE.MAIN_MENU;
	}
	
	public void Input_Store() {
		gameEngine.FadeOut();
		
		SceneLoadManager sceneLoadManager =  SceneLoadManager.instance;
		sceneLoadManager.targetPanel = "StorePanel";
		sceneLoadManager.requestedScene = SceneLoadManager.SCENE.MAIN_MENU;
	}
	
	/// <summary>
	/// Leaderboards open only on iPhone and Android players; on any other platform the call does
	/// nothing.
	/// </summary>
	public void Input_HeyZapLeaderboards() {
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			HeyzapLib.showLeaderboards();
		}
	}
	
	/// <summary>
	/// Plays the hit sound and starts the idle medal tween; the rank stage in Update plays only the
	/// group tween.
	/// </summary>
	public void MedalReady() {
		//play sfx!!
		MedalSfx();
		medalsTweenIdle.Play(true);
	}
	
	public void MedalSfx() {
		sfxManager.PlayAttackHit();
	}
}
