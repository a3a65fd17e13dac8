/*
 * Turns player input into boat, guy and menu actions each time MyUpdate is called, branching on
 * the current game state. On Android and iPhone it acts on flags set by the InputControl_
 * callbacks; on other platforms it polls Unity buttons and keys directly. Awake finds scene
 * objects by name, and Start gets singletons and calls Restart. Pause and resume save and restore
 * the previous state while toggling time scaling, HUD, music and sound. The class also schedules a
 * delayed unload of unused assets and low-pass filters the accelerometer.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

	private GameManager			gameManager;
	private Boat				boat;
	private CameraLogic			cameraControl;
	private DeathScreen			deathScreen;
	private FE					fe;
	private ScreenFlash			flash;
	private FloatingHeart		floatingHeart;
	private GameEngine			gameEngine;
	private GameStateManager	gameStateManager;
	private GameTuning			gameTuning;
	private Guy					guy;
	private JellyfishManager 	jellyfishManager;
	private MainGame			mainGame;
	private Mermaid				mermaid;
	private Music				music;
	private PiranhaManager		piranhaManager;
	private PufferfishManager	pufferfishManager;
	private SeaMineEnemyManager	seaMineEnemyManager;
	private PopCanManager		popCanManager;
	private ChestManager		chestManager;
	private SharkChomp			sharkChomp;
	private SeagullManager		seagullManager;
	private SfxManager			sfxManager;
	private StickyManager		stickyManager;

	private Touch				touch;
	private Touch				touchBegin;
	private float				touchBeginTime;

	/// <summary>
	/// GarbageCollect sets this flag and a deadline half a second ahead; MyUpdate unloads unused
	/// assets once that deadline passes, then clears the flag.
	/// </summary>
	private bool				enableGarbageCollect;
	private float				garbageCollectTime;
	/// <summary>
	/// State saved by InputControl_Pause and restored by InputControl_Resume.
	/// </summary>
	private GameStateManager.GAME_STATE lastGameState;

	/// <summary>
	/// These separate the first frame of a held row, which calls Row with false, from later frames,
	/// which call it with true. They are cleared on release or when no fingers touch the screen.
	/// </summary>
	private bool				leftInitialHandled = false;
	private bool				rightInitialHandled = false;

	/// <summary>
	/// One-shot and held flags set by the touch callbacks and consumed in HandleTouchInput.
	/// </summary>
	private bool				leftPressed = false;
	private bool				rightPressed = false;
	private bool				attackPressed = false;
	private bool				jumpPressed = false;
	private bool				jumpReleased = false;

	private SaveLoadManager		slManager;

	private static float		AccelerometerUpdateInterval = 1.0f / 60.0f;
	private static float		LowPassKernelWidthInSeconds = 0.1f;
	/// <summary>
	/// Blend factor for LowPassFilterAccelerometer: (1/60) / 0.1 ≈ 0.167 per call.
	/// </summary>
	private float 				LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
	private Vector3 			lowPassValue = Vector3.zero;

	public void Awake(){
		boat = GameObject.Find("Boat").GetComponent<Boat>();
		cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
		deathScreen = GameObject.Find("/UIGame/UICamera/Panel_GameOver").GetComponent<DeathScreen>();
		flash = cameraControl.GetComponent<ScreenFlash>();
		floatingHeart = GameObject.Find("FloatingHeart").GetComponent<FloatingHeart>();
		gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
		guy = GameObject.Find("Guy").GetComponent<Guy>();
		jellyfishManager = GameObject.Find("JellyfishManager").GetComponent<JellyfishManager>();
		mainGame = GameObject.Find("MainGame").GetComponent<MainGame>();
		mermaid = GameObject.Find("Mermaid").GetComponent<Mermaid>();
		piranhaManager = GameObject.Find("PiranhaManager").GetComponent<PiranhaManager>();
		pufferfishManager = GameObject.Find("PufferfishManager").GetComponent<PufferfishManager>();
		seaMineEnemyManager = GameObject.Find("SeaMineEnemyManager").GetComponent<SeaMineEnemyManager>();
		popCanManager = GameObject.Find("PopCanManager").GetComponent<PopCanManager>();
		chestManager = GameObject.Find("ChestManager").GetComponent<ChestManager>();
		sharkChomp = GameObject.Find("SharkChomp").GetComponent<SharkChomp>();
		seagullManager = GameObject.Find("SeagullManager").GetComponent<SeagullManager>();
		stickyManager = GameObject.Find("StickyManager").GetComponent<StickyManager>();
		fe = GameObject.Find("UIGame").GetComponent<FE>();
		// Seeds the filter with the current reading, so the first filtered value doesn't start
		// from zero.
		lowPassValue = Input.acceleration;
	}

	public void Start(){
		gameStateManager = GameStateManager.instance;
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameTuning = GameObject.Find("GameTuning").GetComponent<GameTuning>();
		music = Music.instance;
		sfxManager = SfxManager.instance;
		slManager = SaveLoadManager.instance;
		// Restart clears any pending asset unload and forces GUI.color alpha back to 1.
		Restart();
	}

	public void Restart(){
		enableGarbageCollect = false;
		garbageCollectTime = Time.time;
		Color tempColor = GUI.color;
		tempColor.a = 1f;
		GUI.color = tempColor;
	}

	private void HandleKeyInput(GameStateManager.GAME_STATE gameState){
		if(gameState == GameStateManager.GAME_STATE.GAME){
			// Test spawns and effects are reachable only in development builds.
			if( Debug.isDebugBuild ){
				HandleDebugInput();
			}

			if( Input.GetButtonDown("Attack") ){
				guy.Whack();
			}
			if( Input.GetButtonDown("Special") ){
				fe.InputControl_Laser();
			}
			if( Input.GetButtonDown("Up") ){
				boat.Jump();
			}
			if( Input.GetButtonUp("Up") ){
				boat.ReleaseJump();
			}
			if( Input.GetButtonDown("Celebrate") ){
				InputControl_RockOut();
			}
			if( Input.GetButtonDown("Pause") ){
				InputControl_Pause();
			}

			// Rowing waits until the guy's attack can be interrupted. In the else-if chain a fresh
			// press beats a held button, and left beats right, so at most one row call is made per
			// frame.
			if(guy.CanInturruptAttack()){
				if( Input.GetButtonDown("Left") ){
					boat.RowLeft(false);
				}else if( Input.GetButtonDown("Right") ){
					boat.RowRight(false);
				}else if( Input.GetButton("Left") ){
					boat.RowLeft(true);
				}else if( Input.GetButton("Right") ){
					boat.RowRight(true);
				}
			}
		}else if(gameState == GameStateManager.GAME_STATE.PAUSE){
			if( Input.GetButtonDown("Pause") ){
				InputControl_Resume();
			}
		}else if (gameState == GameStateManager.GAME_STATE.DEATH){
			// On the death screen, releasing space or the left mouse button skips the item scroll.
			if(Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0)){
				deathScreen.SkipItemScroll();
			}
		}
	}

	/// <summary>
	/// Only the first matching key in the chain fires each frame; most tests spawn using the first
	/// value object of a tuning list.
	/// </summary>
	private void HandleDebugInput(){
		if( Input.GetKeyDown(KeyCode.T) ){ // pufferfish test
			pufferfishManager.SendSingle(gameTuning.valueObjectTuning.pufferfishVOs[0]);
		}else if( Input.GetKeyDown(KeyCode.N) ){ // jellyfish test
			jellyfishManager.SendSingle(gameTuning.valueObjectTuning.jellyfishVOs[0]);
		}else if( Input.GetKeyDown(KeyCode.U) ){ // seaGull test
			seagullManager.SendSingle(gameTuning.valueObjectTuning.seagullVOs[0]);
		}else if( Input.GetKeyDown(KeyCode.Y) ){ // piranha test
			piranhaManager.SendSingle(gameTuning.valueObjectTuning.piranhaVOs[0]);
		}else if(Input.GetKeyDown(KeyCode.R)){ // camera shake test
			cameraControl.ShakeCamera();
		}else if(Input.GetKeyDown(KeyCode.G)){ // spawn sticky
			mermaid.SendSticky(stickyManager.SelectNewSticky());
		}else if(Input.GetKeyDown(KeyCode.Alpha1)){ // shark jump/bite test
			sharkChomp.Jump();
		}else if(Input.GetKeyDown(KeyCode.C)){ // floating heart send
			floatingHeart.Send();
		}else if(Input.GetKeyDown(KeyCode.Alpha2)){ // +1 coin
			gameManager.IncrementCoins(gameManager.GetCoins()+1);
		}else if(Input.GetKeyDown(KeyCode.Alpha4)){ // pop can send test
			CoinVO vo = gameTuning.valueObjectTuning.coinVOs[0];
			popCanManager.SendSingle(vo);
		}else if(Input.GetKeyDown(KeyCode.Alpha5)){ // heartbeat sfx
			sfxManager.PlaySfxHeartbeat();
		}else if(Input.GetKeyDown(KeyCode.Alpha6)){ // chest
			ChestVO vo = mainGame.GetCurrentDifficulty().rewardChest;
			chestManager.SendSingle(vo);
		}else if(Input.GetKeyDown(KeyCode.M)){ // sea mine
			seaMineEnemyManager.SendSingle(gameTuning.valueObjectTuning.seaMineVOs[0]);
		}else if(Input.GetKeyDown(KeyCode.L)){ // laser
			fe.InputControl_Laser();
		}
	}

	/// <summary>
	/// The touch callbacks only set flags; the matching actions run on the next HandleTouchInput.
	/// </summary>
	public void InputControl_Left(){
		leftPressed = true;
	}
	public void InputControl_LeftRelease(){
		// Clearing the handled flag lets the next press issue a fresh-row call again.
		leftInitialHandled = false;
		leftPressed = false;
	}
	public void InputControl_Right(){
		rightPressed = true;
	}
	public void InputControl_RightRelease(){
		rightInitialHandled = false;
		rightPressed = false;
	}
	public void InputControl_Attack(){
		attackPressed = true;
	}
	public void InputControl_Jump(){
		jumpPressed = true;
	}
	public void InputControl_JumpRelease(){
		// If a press and a release both arrive before a frame, only ReleaseJump runs.
		jumpReleased = true;
		jumpPressed = false;
	}
	public void InputControl_RockOut(){
		guy.Celebration();
	}
	public void InputControl_Pause(){
		// The current state is saved before being overwritten, so Resume can return to it.
		lastGameState = gameStateManager.currentGameState;
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.PAUSE;
		
		fe.HideHUD();
		flash.DisableFlash();
		TimeScaling.PauseTime(true);
		music.PlayIntro();
		sfxManager.PauseGameSfx();
	}
	public void InputControl_Resume(){
		// Outside PAUSE, Resume does nothing.
		if(gameStateManager.currentGameState == GameStateManager.GAME_STATE.PAUSE){
			gameStateManager.currentGameState = lastGameState;
			
			fe.ShowHUD();
			TimeScaling.PauseTime(false);
			music.PlayGameplayMusic();
			sfxManager.ResumeAmbience();
			sfxManager.InterruptRockOut();
		}
	}
	public void InputControl_Restart(){
		gameEngine.Restart();
	}
	public void InputControl_MainMenu(){
		// Time is unpaused before the fade, and the scene change is only requested here through
		// SceneLoadManager.
		TimeScaling.PauseTime(false);
		gameEngine.FadeOut();
		GameStateManager.instance.currentGameState = GameStateManager.GAME_STATE.MAIN_MENU;
		SceneLoadManager.instance.requestedScene = SceneLoadManager.SCENE.MAIN_MENU;
	}
	public void InputControl_Laser(){
		// The laser fires with infinite ammo, or when the super laser is owned and laser ammo is
		// above zero; no ammo is spent here.
		if( mainGame.infiniteAmmo || ( slManager.gameData.superLaser && slManager.gameData.ammoLaser > 0 ) ){
			guy.EngageLaser();
		}
	}

	private void HandleTouchInput(GameStateManager.GAME_STATE gameState){
		if(gameState == GameStateManager.GAME_STATE.DEATH){
			foreach(Touch t in Input.touches){
				if(t.phase == TouchPhase.Ended){
					// Only ended touches in the middle band of screen height count. On a
					// 1000-pixel-high screen, y must be above 150 and at most 850.
					if(t.position.y > Screen.height*0.15f){
					if(t.position.y <= Screen.height*0.85f){
							deathScreen.SkipItemScroll();
						}
					}
				}
			}
		}else if(gameState == GameStateManager.GAME_STATE.GAME){
			// With no fingers down, every flag is cleared and jumpReleased is set, so ReleaseJump
			// runs every frame until the next touch.
			if(Input.touchCount == 0){
				leftInitialHandled = false;
				leftPressed = false;
				rightInitialHandled = false;
				rightPressed = false;
				jumpReleased = true;
				jumpPressed = false;
			}
			// Attack and jump are one-shot: each flag is cleared right after its action.
			if(attackPressed){
				guy.Whack();
				attackPressed = false;
			}
			if(jumpPressed){
				boat.Jump();
				jumpPressed = false;
			}
			if(jumpReleased){
				boat.ReleaseJump();
				jumpReleased = false;
			}
			// A row starts with the false call on its first frame and continues with the true call
			// on later frames; left wins if both sides are held.
			if(guy.CanInturruptAttack()){
				if(leftPressed && !leftInitialHandled){
					boat.RowLeft(false);
					leftInitialHandled = true;
				}else if(rightPressed && !rightInitialHandled){
					boat.RowRight(false);
					rightInitialHandled = true;
				}else if(leftPressed){
					boat.RowLeft(true);
				}else if(rightPressed){
					boat.RowRight(true);
				}
			}
		}
	}

	/// <summary>
	/// Per-frame entry point. The screen follows the device only between the two landscape sides;
	/// other orientations leave it unchanged.
	/// </summary>
	public void MyUpdate(){
		if( Input.deviceOrientation == DeviceOrientation.LandscapeLeft ){
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}else if( Input.deviceOrientation == DeviceOrientation.LandscapeRight ){
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
		GameStateManager.GAME_STATE state = gameStateManager.currentGameState;
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ){
			HandleTouchInput(state);
		}else{
			HandleKeyInput(state);
		}
		// The deadline is compared against real time, so a pending unload still happens while time
		// scaling is paused.
		if(enableGarbageCollect && garbageCollectTime < Time.realtimeSinceStartup){
			Resources.UnloadUnusedAssets();
			enableGarbageCollect = false;
		}
	}

	private void GarbageCollect(){
		enableGarbageCollect = true;
		garbageCollectTime = Time.realtimeSinceStartup + 0.5f;
	}

	public Vector3 LowPassFilterAccelerometer(){
		// Each call moves the filtered value about a sixth of the way toward the current reading,
		// independent of frame time.
		lowPassValue = MathS.Vector3Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
		return lowPassValue;
	}
}
