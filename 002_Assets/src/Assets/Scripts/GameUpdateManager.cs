/*
 * Runs the whole game loop from one place, in a fixed order. Start finds every participant by
 * name, plus singletons by instance, and sets initialized. Each Update fills one shared UpdateData
 * with boat, guy, super-mode and wave state, then passes it by reference to each object's
 * MyUpdate. Work then alternates by frame: one frame runs game logic, shark meter, music and
 * sound, and the next computes the character and coin tint and pushes it to every renderer-owning
 * object. Restart resets every subsystem for a new run.
 */
using UnityEngine;

public class GameUpdateManager : MonoBehaviour
{
	/// <summary>
	/// Alternates between 0 and 1 and selects which half of the split work runs this frame.
	/// </summary>
	int frame;
	float myNextTime;
	
	/// <summary>
	/// One instance reused every frame and refilled at the top of Update. It is passed by ref, so a
	/// callee's changes are seen by later callees in the same frame.
	/// </summary>
	UpdateData updateData;
	
	#region REFERENCE
	Backgrounds backgrounds;
	Boat boat;
	BoatAnim boatAnim;
	CameraLogic cameraControl;
	ControlButtons controlButtons;
	Days days;
	DeathScreen deathScreen;	
	FloatingHeart floatingHeart;
	GameManager gameManager;
	GameStateManager gameStateManager;
	GameEngine gameEngine;
	Guy guy;
	HighScores highScores;
	InputManager inputManager;
	JellyfishManager jellyfishManager;
	MainGame mainGame;
	Mermaid mermaid;
	Music music;
	ChestManager chestManager;
	PiranhaManager piranhaManager;
	PopCanManager popCanManager;
	PufferfishManager pufferfishManager;
	SeagullManager seagullManager;
	SeaMineEnemyManager seaMineEnemyManager;
	SfxManager sfxManager;
	SharkChomp sharkChomp;
	SharkMeter sharkMeter;
	Water water;
	#endregion
	
	#region COLOR	
	Transform characterTintControl;
	Transform coinTintControl;
	Color characterColor;
	Color coinColor;
	#endregion
	
	GameStateManager.GAME_STATE gameState;
	
	/// <summary>
	/// Guards FixedUpdate and Update against running before Start has resolved the references.
	/// </summary>
	bool initialized;
	
	public void Awake()
	{
		frame = 0;
		updateData = new UpdateData();
		myNextTime = Time.time;
		// White is the starting tint; Update overwrites the r, g and b channels every other frame.
		characterColor = Color.white;
		coinColor = Color.white;
	}
	
	public void Start() 
	{
		#region REFERENCE
		backgrounds = GameObject.Find("Backgrounds").GetComponent<Backgrounds>();
		boat = GameObject.Find("Boat").GetComponent<Boat>();
		boatAnim = GameObject.Find("BoatAnim").GetComponent<BoatAnim>();
		cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
		
		days = GameObject.Find("DaysPlank").GetComponent<Days>();
		// Looked up by hierarchy path rather than by bare name.
		deathScreen = GameObject.Find("/UIGame/UICamera/Panel_GameOver").GetComponent<DeathScreen>();
		
		floatingHeart = GameObject.Find("FloatingHeart").GetComponent<FloatingHeart>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameEngine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
		guy = GameObject.Find("Guy").GetComponent<Guy>();
		
		inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
		jellyfishManager = GameObject.Find("JellyfishManager").GetComponent<JellyfishManager>();
		mainGame = GameObject.Find("MainGame").GetComponent<MainGame>();
		mermaid = GameObject.Find("Mermaid").GetComponent<Mermaid>();
		
		chestManager = GameObject.Find("ChestManager").GetComponent<ChestManager>();
		piranhaManager = GameObject.Find("PiranhaManager").GetComponent<PiranhaManager>();
		popCanManager = GameObject.Find("PopCanManager").GetComponent<PopCanManager>();
		pufferfishManager = GameObject.Find("PufferfishManager").GetComponent<PufferfishManager>();
		seaMineEnemyManager = GameObject.Find("SeaMineEnemyManager").GetComponent<SeaMineEnemyManager>();
		seagullManager = GameObject.Find("SeagullManager").GetComponent<SeagullManager>();
		sharkChomp = GameObject.Find("SharkChomp").GetComponent<SharkChomp>();
		sharkMeter = GameObject.Find("SharkMeter").GetComponent<SharkMeter>();
		water = GameObject.Find("Water").GetComponent<Water>();
		characterTintControl = GameObject.Find("Character_Tint_Ctrl").transform;
		coinTintControl = GameObject.Find("Coin_Tint_Ctrl").transform;
		
		// These come from static instances instead of scene lookup.
		gameStateManager = GameStateManager.instance;
		highScores = HighScores.instance;
		music = Music.instance;
		sfxManager = SfxManager.instance;
		initialized = true;
		#endregion
	}
	
	#region RESTART
	/// <summary>
	/// Sets frame back to 0 so the next Update runs the logic half first. GameManager's reset also
	/// restarts the time-of-day animations.
	/// </summary>
	public void Restart ()
	{
		frame = 0;
		myNextTime = Time.time;
		
		guy.Restart();
		
		boat.Restart();
		
		gameManager.Restart();
		
		mainGame.Restart();
		
		backgrounds.ResetSuperBackground();
		
		inputManager.Restart();
		
		days.Restart();
		
		sharkMeter.Restart(true);
		
		popCanManager.Restart();
	
		pufferfishManager.Restart();
		
		jellyfishManager.Restart();
		
		piranhaManager.Restart();
		
		seagullManager.Restart();
		
		chestManager.Restart();
		
		floatingHeart.Restart();
		
		mermaid.Restart();
		
		sharkChomp.Restart();
		
		TimeScaling.ResetScaling();
		
		water.Restart();
		
		seaMineEnemyManager.Restart();
	}
	#endregion
	
	public void FixedUpdate()
	{
		if (!initialized) { return; }
		
		// The boat is the only object stepped in FixedUpdate here.
		boat.MyFixedUpdate();
	}
	
	public void Update() 
	{
		if (!initialized) { return; }
		// create data to access everywhere
		updateData.boatAnimPosition = boatAnim.GetPosition();
		updateData.boatIsAboutToLand = boat.IsAboutToLand();
		updateData.boatIsFacingScreenRight = boat.IsBoatFacingScreenRight();
		updateData.boatIsInFreeFall = boat.IsInFreeFall();
		updateData.boatIsOnWater = boat.IsOnWater();
		updateData.boatIsSharkChase = boat.IsSharkChase();
		updateData.boatSpeed = boat.GetBoatSpeed();
		updateData.boatSpeedFactor = boat.GetBoatSpeedFactor();

		updateData.guyIsDead = guy.IsDead();
		updateData.guyIsHeartAnim = guy.IsHeartAnim();
		updateData.guyIsInvincible = guy.IsInvincible();
		updateData.guyIsPaddleWhackBangFrame = guy.IsPaddleWhackBangFrame();
		updateData.guyIsStickyAnim = guy.IsStickyAnim();
		updateData.guyIsWhackHighAnim = guy.IsWhackHighAnim();
		updateData.guyNeedsHoldInPlace = guy.NeedsHoldInPlace();
		updateData.guyPosition = guy.GetPosition();
		
		updateData.superActive = guy.UsingSuper();
		updateData.superFadeT = backgrounds.GetCurrentFadeT();		

		updateData.waveSpeed = water.GetCombinedWaveSpeed();
		updateData.waveScale = mainGame.GetWaveScale();
		
		// game inputs
		inputManager.MyUpdate();
		
		// water translate
		water.MyUpdate(ref updateData);

		// enemies translate
		piranhaManager.MyUpdate(ref updateData);
		
		// guy
		guy.MyUpdate(ref updateData);

		// Runs after the guy and before the boat.
		boatAnim.MyUpdate(ref updateData);

		// translate boat
		boat.MyUpdate(ref updateData);
		
		// objects translate
		popCanManager.MyUpdate(ref updateData);
		pufferfishManager.MyUpdate(ref updateData);
		seagullManager.MyUpdate(ref updateData);
		jellyfishManager.MyUpdate(ref updateData);
		
		chestManager.MyUpdate(ref updateData);
		seaMineEnemyManager.MyUpdate(ref updateData);
		
		// other 
		floatingHeart.MyUpdate(ref updateData);
		mermaid.MyUpdate(ref updateData);
		// GameEngine takes no UpdateData.
		gameEngine.MyUpdate();
		sharkChomp.MyUpdate(ref updateData);

		// Logic half: GameManager, main game, shark meter, music and sound update only on these
		// alternate frames.
		if (frame == 0)
		{
			guy.HalfUpdate();
			mainGame.MyUpdate(ref updateData);
			gameManager.MyUpdate(ref updateData);
			
			sharkMeter.MyUpdate();
			music.MyUpdate();
			sfxManager.MyUpdate();
		}
		else
		{
			#region COLOR
			// Tint comes from the x, y and z scale of two control transforms, read as r, g and b.
			// In super mode both tints are blended toward the super character color by the
			// background fade value.
			Vector3 coinColorScale = coinTintControl.localScale;
			Vector3 charColorScale = characterTintControl.localScale;
			if (updateData.superActive)
			{
				characterColor.r = MathS.Lerp(charColorScale.x, SuperBase.SUPER_COLOR_CHARACTER.r, updateData.superFadeT);
				characterColor.g = MathS.Lerp(charColorScale.y, SuperBase.SUPER_COLOR_CHARACTER.g, updateData.superFadeT);
				characterColor.b = MathS.Lerp(charColorScale.z, SuperBase.SUPER_COLOR_CHARACTER.b, updateData.superFadeT);
				// Coins also blend toward the character super color, not a separate coin color.
				coinColor.r = MathS.Lerp(coinColorScale.x, SuperBase.SUPER_COLOR_CHARACTER.r, updateData.superFadeT);
				coinColor.g = MathS.Lerp(coinColorScale.y, SuperBase.SUPER_COLOR_CHARACTER.g, updateData.superFadeT);
				coinColor.b = MathS.Lerp(coinColorScale.z, SuperBase.SUPER_COLOR_CHARACTER.b, updateData.superFadeT);
			}
			else
			{
				characterColor.r = charColorScale.x;
				characterColor.g = charColorScale.y;
				characterColor.b = charColorScale.z;
				coinColor.r = coinColorScale.x;
				coinColor.g = coinColorScale.y;
				coinColor.b = coinColorScale.z;
			}
			#endregion
			
			water.SetColor(ref updateData);
			guy.SetColor(characterColor);
			mermaid.SetColor(characterColor);
			seagullManager.SetColor(characterColor);
			pufferfishManager.SetColor(characterColor);
			piranhaManager.SetColor(characterColor);
			// Only the pop cans take the coin tint; every other object gets the character tint.
			popCanManager.SetColor(coinColor);
			chestManager.SetColor(characterColor);
			jellyfishManager.SetColor(characterColor);
			seaMineEnemyManager.SetColor(characterColor);
			sharkChomp.SetColor(characterColor);
			
			days.MyUpdate();
			backgrounds.MyHalfUpdate();
		}

		// Outside gameplay, the death screen and high scores update every frame, not on alternate
		// frames.
		if (gameStateManager.currentGameState != GameStateManager.GAME_STATE.GAME) 
		{
			// check death screen
			deathScreen.MyUpdate(); 
			highScores.MyUpdate();
			if (Time.time > myNextTime)
			{
				myNextTime = Time.time + 1.0f;
			}
		}
		
		// Wraps 0, 1, 0, 1 so the two halves alternate.
		frame++;
		if (frame > 1)
		{
			frame = 0;
		}
	}
	
	/// <summary>
	/// Not guarded by initialized; the camera updates before the boat's late step.
	/// </summary>
	public void LateUpdate()
	{
		// CAMERA LOGIC
		cameraControl.MyLateUpdate();
		boat.MyLateUpdate();
	}

	public bool IsInitialized()
	{
		return initialized;
	}
}
