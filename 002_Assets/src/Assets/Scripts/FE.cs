/*
 * Caches references to the game managers and to many named UI widgets, found by fixed hierarchy
 * paths, and exposes show/hide methods for the HUD, pause, game-over and two confirmation screens.
 * Control-button handlers are forwarded to the InputManager. Start must finish before the other
 * methods can work, and InitComplete lets a coroutine wait for that. EnterGameOver writes the
 * laser ammo spent and the coins earned into save data and sets alreadySaved. The main-menu and
 * restart handlers use that flag to avoid subtracting the ammo a second time, then clear it for
 * the next run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Each Enter method shows its own panel's widgets, and each Leave method hides only those widgets.
/// The letterbox stays up until ShowHUD or HideLetterbox removes it.
/// </summary>
public class FE : MonoBehaviour
{
	//Cache
	private GameStateManager gameStateManager;
	private GameManager gameManager;
	private MainGame mainGame;
	private InputManager inputManager;
	private SfxManager sfxManager;
	private DeathScreen deathScreen;
	private ComboManager comboManager;
	
	/// <summary>
	/// Set true only as the last step of Start. InitComplete polls it.
	/// </summary>
	private bool initialized;
	/// <summary>
	/// True from EnterGameOver's save until the next InputControl_MainMenu or InputControl_Restart.
	/// It stops laser ammo used from being subtracted from save data twice in one run.
	/// </summary>
	private bool alreadySaved;
	
	/// <summary>
	/// Number of laser shots the ammo pips reflect. Start and Restart use 3 when
	/// mainGame.infiniteAmmo is set.
	/// </summary>
	private int currentAmmo;
	/// <summary>
	/// Stays null if no UITutorial object exists when Start runs. EnterGameOver tries the lookup
	/// again.
	/// </summary>
	private FETutorial feTutorial;
	
	private Guy guy;
	
	//Controls
	private UICamera uiCamera;
	
	//Letterbox
	WavesUISprites letterboxTop;
	WavesUISprites letterboxBottom;
	WavesUISprites backgroundTint;
	
	//Hud
	WavesUIButtonBase hudLeft;
	WavesUIButtonBase hudRight;
	WavesUIButtonBase hudAttack;
	WavesUIButtonBase hudJump;
	WavesUIButtonBase hudPause;
	WavesUIButtonBase hudSuper;
	
	//LargeHud
	WavesUIButtonBase hudLeftBig;
	WavesUIButtonBase hudRightBig;
	WavesUIButtonBase hudAttackBig;
	WavesUIButtonBase hudJumpBig;
	WavesUIButtonBase hudPauseBig;
	WavesUIButtonBase hudSuperBig;
	
	//Ammo
	WavesUISprites[] hudSuperAmmo;
	
	//Shark Meter
	WavesUISharkMeter hudSharkMeter;
	
	//Hearts
	WavesUIHearts hudHearts;
	
	//Coin Counter
	WavesUICoinCounter hudCoins;
	
	//Arrow
	HelperArrow helperArrow;
	
	//Hud Ad Lower distance
	float hudAdLowerDistance = 50f;
	
	//Pause
	WavesUISprites pauseTitle;
	WavesUIButtonBase pauseRestart;
	WavesUIButtonBase pauseResume;
	WavesUIButtonBase pauseBack;
	
	//Gameover
	WavesUISprites gameoverTitle;
	WavesUIButtonBase gameoverRestart;
	WavesUIButtonBase gameoverBack;
	WavesUIButtonBase gameoverShop;
	WavesUIButtonBase gameoverHeyzap;
	WavesUISprites gameoverTextCoins;
	WavesUISprites gameoverTextRank;
	WavesUISprites gameoverTextScore;
	WavesUISprites gameoverTextSurvived;
	WavesUIButtonSticky gameoverCollection;
	WavesUILabel gameoverLabelCoins;
	WavesUILabel gameoverLabelDays;
	WavesUILabel gameoverLabelScore;
	WavesUISprites gameoverTextItems;
	WavesUILabel gameoverLabelTitle;
	WavesUISprites gameoverBackground;
	WavesUISprites gameoverSkull;
	WavesUIButtonBase gameoverAdvanceCounters;
	ParticleEmitter gameoverBubbles;
	
	//Confirmation: Restart
	WavesUISprites cRestartTitle;
	WavesUIButtonBase cRestartOhImSure;
	WavesUIButtonBase cRestartBack;
	
	//Confirmation: MainMenu
	WavesUISprites cMainTitle;
	WavesUIButtonBase cMainOhImSure;
	WavesUIButtonBase cMainBack;
	
	//SFX
	TweenColor bonusRoundTweener;
	
	
	/// <summary>
	/// Every lookup uses a fixed name or path. If an object is renamed, Find or FindChild returns
	/// null and the chained GetComponent throws. Start then stops before setting initialized, so
	/// InitComplete never completes.
	/// </summary>
	public void Start()
	{
		Transform t = transform;
		
		//Get and cache
		gameStateManager = GameStateManager.instance;
		
		mainGame = GameObject.Find("MasterGame/MainGame").GetComponent<MainGame>();
		inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
		sfxManager = SfxManager.instance;
		uiCamera = t.FindChild("UICamera").GetComponent<UICamera>();
		deathScreen = uiCamera.transform.FindChild("Panel_GameOver").GetComponent<DeathScreen>();
		comboManager = uiCamera.transform.FindChild("Panel_HUD/Anchor_Left/ComboCounter").GetComponent<ComboManager>();
		
		// The tutorial object is optional here, so it is null-checked instead of chained.
		GameObject uiTutorial = GameObject.Find("UITutorial");
		if(uiTutorial != null)
			feTutorial = uiTutorial.GetComponent<FETutorial>();
		
		guy = GameObject.Find("Guy").GetComponent<Guy>();
		
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		
		//Letterbox
		letterboxTop = t.FindChild("UICamera/Panel_Letterbox/Anchor_Top/LetterboxTop").GetComponent<WavesUISprites>();
		letterboxBottom = t.FindChild("UICamera/Panel_Letterbox/Anchor_Bottom/LetterboxBottom").GetComponent<WavesUISprites>();
		backgroundTint = t.FindChild("UICamera/Panel_Letterbox/Anchor_Center/Background").GetComponent<WavesUISprites>();
		
		//Hud
		hudLeft = t.FindChild("UICamera/Panel_HUD/Controls_BottomLeft/ControlButton_Left").GetComponent<WavesUIButtonBase>();
		hudRight = t.FindChild("UICamera/Panel_HUD/Controls_BottomLeft/ControlButton_Right").GetComponent<WavesUIButtonBase>();
		hudAttack = t.FindChild("UICamera/Panel_HUD/Controls_BottomRight/ControlButton_Attack").GetComponent<WavesUIButtonBase>();
		hudJump = t.FindChild("UICamera/Panel_HUD/Controls_BottomRight/ControlButton_Jump").GetComponent<WavesUIButtonBase>();
		hudSuper = t.FindChild("UICamera/Panel_HUD/Controls_Left/ControlButton_Super").GetComponent<WavesUIButtonBase>();
		
		//Large Hud
		hudLeftBig = t.FindChild("UICamera/Panel_HUD/Controls_BottomLeft/ControlButtonBig_Left").GetComponent<WavesUIButtonBase>();
		hudRightBig = t.FindChild("UICamera/Panel_HUD/Controls_BottomLeft/ControlButtonBig_Right").GetComponent<WavesUIButtonBase>();
		hudAttackBig = t.FindChild("UICamera/Panel_HUD/Controls_BottomRight/ControlButtonBig_Attack").GetComponent<WavesUIButtonBase>();
		hudJumpBig = t.FindChild("UICamera/Panel_HUD/Controls_BottomRight/ControlButtonBig_Jump").GetComponent<WavesUIButtonBase>();
		hudSuperBig = t.FindChild("UICamera/Panel_HUD/Controls_Left/ControlButtonBig_Super").GetComponent<WavesUIButtonBase>();
		
		// There are exactly seven pips, mapped Ammo1 to Ammo7 at indexes 0 to 6, so at most seven
		// shots are ever drawn.
		hudSuperAmmo = new WavesUISprites[7];
		hudSuperAmmo[0] = t.FindChild("UICamera/Panel_HUD/Controls_Left/SuperAmmo/Ammo1").GetComponent<WavesUISprites>();
		hudSuperAmmo[1] = t.FindChild("UICamera/Panel_HUD/Controls_Left/SuperAmmo/Ammo2").GetComponent<WavesUISprites>();
		hudSuperAmmo[2] = t.FindChild("UICamera/Panel_HUD/Controls_Left/SuperAmmo/Ammo3").GetComponent<WavesUISprites>();
		hudSuperAmmo[3] = t.FindChild("UICamera/Panel_HUD/Controls_Left/SuperAmmo/Ammo4").GetComponent<WavesUISprites>();
		hudSuperAmmo[4] = t.FindChild("UICamera/Panel_HUD/Controls_Left/SuperAmmo/Ammo5").GetComponent<WavesUISprites>();
		hudSuperAmmo[5] = t.FindChild("UICamera/Panel_HUD/Controls_Left/SuperAmmo/Ammo6").GetComponent<WavesUISprites>();
		hudSuperAmmo[6] = t.FindChild("UICamera/Panel_HUD/Controls_Left/SuperAmmo/Ammo7").GetComponent<WavesUISprites>();
		
		//These are transforms because they get moved when ads are shown
		Transform tHudPause = t.FindChild("UICamera/Panel_HUD/Controls_TopRight/Button_Pause");
		hudPause = tHudPause.GetComponent<WavesUIButtonBase>();
		
		Transform tHudSharkmeter = t.FindChild("UICamera/Panel_HUD/Controls_Top/SharkMeter");
		hudSharkMeter = tHudSharkmeter.GetComponent<WavesUISharkMeter>();
		
		Transform tHudHearts = t.FindChild("UICamera/Panel_HUD/Controls_TopLeft/Hearts");
		hudHearts = tHudHearts.GetComponent<WavesUIHearts>();
		
		Transform tHudCoins = t.FindChild("UICamera/Panel_HUD/Controls_TopRight/Coin_Counter");
		hudCoins = tHudCoins.GetComponent<WavesUICoinCounter>();
		
		// Saved ammo is floored at 3 and truncated to int. For example, a saved 1.0 gives
		// Mathf.Max(3, 1) = 3, and a saved 5.0 gives 5.
		currentAmmo = mainGame.infiniteAmmo ? 3 : Mathf.Max(3,(int)SaveLoadManager.instance.gameData.ammoLaser);
		
		//Ad-hiding controls
		bool hideAds = !SaveLoadManager.instance.gameData.removeAds;
		if(hideAds)
		{
			// Only y changes, while x and z are kept. For example, a y of 0 becomes -50.
			tHudPause.localPosition = new Vector3(tHudPause.localPosition.x, tHudPause.localPosition.y - hudAdLowerDistance, tHudPause.localPosition.z);
			tHudSharkmeter.localPosition = new Vector3(tHudSharkmeter.localPosition.x, tHudSharkmeter.localPosition.y - hudAdLowerDistance, tHudSharkmeter.localPosition.z);
			tHudHearts.localPosition = new Vector3(tHudHearts.localPosition.x, tHudHearts.localPosition.y - hudAdLowerDistance, tHudHearts.localPosition.z);
			tHudCoins.localPosition = new Vector3(tHudCoins.localPosition.x, tHudCoins.localPosition.y - hudAdLowerDistance, tHudCoins.localPosition.z);
		}
		
		helperArrow = t.FindChild("UICamera/Panel_HUD/Anchor_Center/HelperArrow").GetComponent<HelperArrow>();
		
		//Pause
		pauseTitle = t.FindChild("UICamera/Panel_Paused/Anchor_TopLeft/Title_Paused").GetComponent<WavesUISprites>();
		Transform tPauseRestart = t.FindChild("UICamera/Panel_Paused/Anchor_TopRight/Button_Restart");
		pauseRestart = tPauseRestart.GetComponent<WavesUIButtonBase>();
		Transform tPauseResume = t.FindChild("UICamera/Panel_Paused/Anchor_Right/Button_Resume");
		pauseResume = tPauseResume.GetComponent<WavesUIButtonBase>();
		pauseBack = t.FindChild("UICamera/Panel_Paused/Anchor_BottomLeft/Button_Back").GetComponent<WavesUIButtonBase>();
		
		if(hideAds)
		{
			tPauseRestart.localPosition = new Vector3(tPauseRestart.localPosition.x, tPauseRestart.localPosition.y - hudAdLowerDistance, tPauseRestart.localPosition.z);
			// Lowered by half the distance, so a y of 0 becomes -25.
			tPauseResume.localPosition = new Vector3(tPauseResume.localPosition.x, tPauseResume.localPosition.y - (hudAdLowerDistance * 0.5f), tPauseResume.localPosition.z);
		}
		
		//Gameover
		gameoverTitle = t.FindChild("UICamera/Panel_GameOver/Anchor_TopLeft/Title_GameOver").GetComponent<WavesUISprites>();
		Transform tGameoverRestart = t.FindChild("UICamera/Panel_GameOver/Anchor_TopRight/Button_Restart");
		gameoverRestart = tGameoverRestart.GetComponent<WavesUIButtonBase>();
		gameoverBack = t.FindChild("UICamera/Panel_GameOver/Anchor_BottomLeft/Button_Back").GetComponent<WavesUIButtonBase>();
		gameoverShop = t.FindChild("UICamera/Panel_GameOver/Anchor_BottomRight/Button_Shop").GetComponent<WavesUIButtonBase>();
		gameoverHeyzap = t.FindChild("UICamera/Panel_GameOver/Anchor_BottomRight/Button_Heyzap").GetComponent<WavesUIButtonBase>();
		gameoverTextCoins = t.FindChild("UICamera/Panel_GameOver/Anchor_Left/Text_Coins").GetComponent<WavesUISprites>();
		gameoverTextRank = t.FindChild("UICamera/Panel_GameOver/Anchor_Left/Text_Rank").GetComponent<WavesUISprites>();
		gameoverTextScore = t.FindChild("UICamera/Panel_GameOver/Anchor_Left/Text_Score").GetComponent<WavesUISprites>();
		gameoverTextSurvived = t.FindChild("UICamera/Panel_GameOver/Anchor_Left/Text_Survived").GetComponent<WavesUISprites>();
		gameoverCollection = t.FindChild("UICamera/Panel_GameOver/Anchor_Right/Button_Collection").GetComponent<WavesUIButtonSticky>();
		gameoverLabelCoins = t.FindChild("UICamera/Panel_GameOver/Anchor_Right/Label_Coins").GetComponent<WavesUILabel>();
		gameoverLabelDays = t.FindChild("UICamera/Panel_GameOver/Anchor_Right/Label_Waves").GetComponent<WavesUILabel>();
		gameoverLabelScore = t.FindChild("UICamera/Panel_GameOver/Anchor_Right/Label_Score").GetComponent<WavesUILabel>();
		gameoverTextItems = t.FindChild("UICamera/Panel_GameOver/Anchor_Right/Text_Items").GetComponent<WavesUISprites>();
		gameoverLabelTitle = t.FindChild("UICamera/Panel_GameOver/Anchor_Top/Label_Title").GetComponent<WavesUILabel>();
		gameoverBackground = t.FindChild("UICamera/Panel_GameOver/Anchor_Top/Background").GetComponent<WavesUISprites>();
		gameoverSkull = t.FindChild("UICamera/Panel_Letterbox/Anchor_Center/DeathSkullScale/DeathSkull").GetComponent<WavesUISprites>();
		gameoverAdvanceCounters = t.FindChild("UICamera/Panel_GameOver/Anchor_Center/AdvanceCounters").GetComponent<WavesUIButtonBase>();
		gameoverBubbles = t.FindChild("UICamera/Panel_GameOver/Anchor_Center/DeathBubbles").GetComponent<ParticleEmitter>();
		// The death bubbles start off. EnterGameOver turns them on and LeaveGameOver turns them
		// off again.
		gameoverBubbles.emit = false;
		
		//Ad-hiding controls
		if(hideAds)
		{
			tGameoverRestart.localPosition = new Vector3(tGameoverRestart.localPosition.x, tGameoverRestart.localPosition.y - hudAdLowerDistance, tGameoverRestart.localPosition.z);
		}
		
		//Confirm Restart
		cRestartTitle = t.FindChild("UICamera/Panel_ConfirmRestart/Anchor_TopLeft/Title_Restart").GetComponent<WavesUISprites>();
		cRestartOhImSure = t.FindChild("UICamera/Panel_ConfirmRestart/Anchor_Right/Button_OhImSure").GetComponent<WavesUIButtonBase>();
		cRestartBack = t.FindChild("UICamera/Panel_ConfirmRestart/Anchor_BottomLeft/Button_Back").GetComponent<WavesUIButtonBase>();
		
		//Confirm MainMenu
		cMainTitle = t.FindChild("UICamera/Panel_ConfirmMain/Anchor_TopLeft/Title_MainMenu").GetComponent<WavesUISprites>();
		cMainOhImSure = t.FindChild("UICamera/Panel_ConfirmMain/Anchor_Right/Button_OhImSure").GetComponent<WavesUIButtonBase>();
		cMainBack = t.FindChild("UICamera/Panel_ConfirmMain/Anchor_BottomLeft/Button_Back").GetComponent<WavesUIButtonBase>();
		
		//SFX
		bonusRoundTweener = t.FindChild("UICamera/Panel_HUD/Anchor_Center/BonusRoundBanner").GetComponent<TweenColor>();
		
		//Turn on all panels
		UIPanel[] panels = gameObject.GetComponentsInChildren<UIPanel>();
		foreach(UIPanel panel in panels)
		{
			panel.enabled = true;
		}
		
		// Reached only if every lookup above succeeded.
		initialized = true;
	}
	
	
	/// <summary>
	/// Yields one frame at a time until Start has set initialized. A caller can yield on this
	/// before using the show/hide methods.
	/// </summary>
	public IEnumerator InitComplete()
	{
		//A little delay to find and populate everything
		while(initialized == false)
			yield return 0;
	}
	
	/// <summary>
	/// Refreshes the ammo count from the Guy, or uses 3 with infinite ammo, and clears the bonus
	/// banner and combo counter. It does not update the ammo pips.
	/// </summary>
	public void Restart()
	{
		currentAmmo = mainGame.infiniteAmmo ? 3 : guy.GetLaserAmmoCount();
		HideBonusBanner();
		comboManager.HideAll();
	}
	
	/// <summary>
	/// Hides the tint and letterbox, shows the top HUD, and shows either the big or the normal
	/// control set depending on LargeButtons.isLargeButtons. The super button and pips appear only
	/// when the superLaser upgrade is owned and the Guy has more than zero ammo.
	/// </summary>
	public void ShowHUD()
	{
		backgroundTint.Hide();
		letterboxTop.Hide();
		letterboxBottom.Hide();
		
		hudSharkMeter.Show();
		hudHearts.Show();
		hudCoins.Show();
		hudPause.Show();
		
		if(LargeButtons.isLargeButtons)
		{
			hudLeftBig.Show();
			hudRightBig.Show();
			hudAttackBig.Show();
			hudJumpBig.Show();
		}
		else
		{
			hudLeft.Show();
			hudRight.Show();
			hudAttack.Show();
			hudJump.Show();
		}
		
		currentAmmo = guy.GetLaserAmmoCount();
		
		if (SaveLoadManager.instance.gameData.superLaser && currentAmmo > 0)
		{
			if(LargeButtons.isLargeButtons)
			{
				hudSuperBig.Show();
			}
			else
			{
				hudSuper.Show();
			}
			
			// Shows pips 0 through currentAmmo-1 and leaves higher ones as they were. For example,
			// 2 ammo shows Ammo1 and Ammo2, and 9 ammo shows all seven.
			for (int i = 0; i < hudSuperAmmo.Length; i++)
			{
				if (i < currentAmmo)
				{
					hudSuperAmmo[i].Show();
				}
			}
		}
	}
	
	/// <summary>
	/// Hides both the normal and big control sets regardless of LargeButtons, so it works whichever
	/// set ShowHUD chose. The letterbox is left alone.
	/// </summary>
	public void HideHUD()
	{
		hudPause.Hide();
		hudCoins.Hide();
		hudHearts.Hide();
		hudSharkMeter.Hide();
		hudSuper.Hide();
		hudSuperBig.Hide();
		
		for (int i = 0; i < hudSuperAmmo.Length; i++)
		{
			hudSuperAmmo[i].Hide();
		}
		
		hudJump.Hide();
		hudAttack.Hide();
		hudRight.Hide();
		hudLeft.Hide();
		
		hudJumpBig.Hide();
		hudAttackBig.Hide();
		hudRightBig.Hide();
		hudLeftBig.Hide();
	}
	
	/// <summary>
	/// Toggles only the shark meter. The rest of the HUD is unchanged.
	/// </summary>
	public void ShowSharkMeter(bool showMeter)
	{
		if(showMeter)
			hudSharkMeter.Show();
		else
			hudSharkMeter.Hide();
	}
	
	/// <summary>
	/// Saves the run's results, shows the game-over panel, and sets the game state to DEATH.
	/// </summary>
	public void EnterGameOver()
	{
		// While menu tutorials remain unseen, a UICamera eventReceiverMask of 0 sends input events
		// to no layer, and the tutorial blocker is switched on.
		if(!SaveLoadManager.instance.gameData.HasSeenAllMenuTutorials())
		{
			if(feTutorial == null)
			{
				GameObject uiTutorial = GameObject.Find("UITutorial");
				if(uiTutorial != null)
					feTutorial = uiTutorial.GetComponent<FETutorial>();
			}
			
			uiCamera.eventReceiverMask = 0;
			feTutorial.EnableBlocker();
		}
		
		// Reads the save data, adjusts it, and assigns it back before SaveData writes it. For
		// example, saved ammo 5 with 2 used becomes 3, and coins 100 plus 20 earned becomes 120.
		GameDataVO data = SaveLoadManager.instance.gameData;
		data.ammoLaser -= guy.GetLaserAmmoUsed();
		data.coins += gameManager.GetCoins();
		SaveLoadManager.instance.gameData = data;
		SaveLoadManager.instance.SaveData();
		// Tells the later MainMenu and Restart handlers that this run's ammo is already
		// subtracted.
		alreadySaved = true;
		
		gameoverTitle.Show();
		letterboxTop.Show();
		letterboxBottom.Show();
		gameoverRestart.Show();
		gameoverBack.Show();
		gameoverShop.Show();
		gameoverHeyzap.Show();
		gameoverTextCoins.Show();
		gameoverTextRank.Show();
		gameoverTextScore.Show();
		gameoverTextSurvived.Show();
		gameoverCollection.Show();
		gameoverLabelCoins.Show();
		gameoverLabelDays.Show();
		gameoverLabelScore.Show();
		gameoverTextItems.Show();
		gameoverLabelTitle.Show();
		gameoverBackground.Show();
		gameoverAdvanceCounters.Show();
		gameoverSkull.Show();
		// Starts the death bubbles that Start switched off.
		gameoverBubbles.emit = true;
		
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.DEATH;
		
		// Stickies are hidden after the game-over widgets are shown and the state is set.
		deathScreen.HideStickies();
	
		comboManager.HideAll();
		HideBonusBanner();
	}
	
	/// <summary>
	/// Hides every game-over widget and stops the bubbles, but leaves the letterbox showing. It
	/// also clears the banner and combos and calls deathScreen.Restart.
	/// </summary>
	public void LeaveGameOver()
	{
		gameoverTitle.Hide();
		gameoverRestart.Hide();
		gameoverBack.Hide();
		gameoverShop.Hide();
		gameoverHeyzap.Hide();
		gameoverTextCoins.Hide();
		gameoverTextRank.Hide();
		gameoverTextScore.Hide();
		gameoverTextSurvived.Hide();
		gameoverCollection.Hide();
		gameoverLabelCoins.Hide();
		gameoverLabelDays.Hide();
		gameoverLabelScore.Hide();
		gameoverTextItems.Hide();
		gameoverLabelTitle.Hide();
		gameoverBackground.Hide();
		gameoverAdvanceCounters.Hide();
		gameoverSkull.Hide();
		gameoverBubbles.emit = false;
		
		HideBonusBanner();
		comboManager.HideAll();
		deathScreen.Restart();
	}
	
	/// <summary>
	/// Shows the pause widgets over a background tint and letterbox.
	/// </summary>
	public void EnterPaused()
	{
		pauseTitle.Show();
		backgroundTint.Show();
		letterboxTop.Show();
		letterboxBottom.Show();
		pauseRestart.Show();
		pauseResume.Show();
		pauseBack.Show();
	}
	
	/// <summary>
	/// The tint and letterbox stay visible, so a confirmation panel opened next keeps the dark
	/// backdrop. ShowHUD removes them.
	/// </summary>
	public void LeavePaused()
	{
		pauseTitle.Hide();
		pauseRestart.Hide();
		pauseResume.Hide();
		pauseBack.Hide();
	}
	
	/// <summary>
	/// Shows the letterbox again but not the tint. Whether the tint is visible depends on the
	/// screen it came from.
	/// </summary>
	public void EnterConfirmRestart()
	{
		cRestartTitle.Show();
		letterboxTop.Show();
		letterboxBottom.Show();
		cRestartOhImSure.Show();
		cRestartBack.Show();
	}
	
	/// <summary>
	/// Hides only the confirmation widgets. The letterbox is left for the next screen.
	/// </summary>
	public void LeaveConfirmRestart()
	{
		cRestartTitle.Hide();
		cRestartOhImSure.Hide();
		cRestartBack.Hide();
	}
	
	/// <summary>
	/// Same layout as the restart confirmation, using the main-menu widgets.
	/// </summary>
	public void EnterConfirmMain()
	{
		cMainTitle.Show();
		letterboxTop.Show();
		letterboxBottom.Show();
		cMainOhImSure.Show();
		cMainBack.Show();
	}
	
	/// <summary>
	/// Leaves the letterbox visible, as LeaveConfirmRestart does.
	/// </summary>
	public void LeaveConfirmMain()
	{
		cMainTitle.Hide();
		cMainOhImSure.Hide();
		cMainBack.Hide();
	}
	//SFX
	public void Chime()
	{
		sfxManager.PlaySfxChime();
	}
	
	/// <summary>
	/// Toggles only the top and bottom bars. The background tint is handled separately.
	/// </summary>
	public void ShowLetterbox()
	{
		letterboxTop.Show();
		letterboxBottom.Show();
	}
	
	public void HideLetterbox()
	{
		letterboxTop.Hide();
		letterboxBottom.Hide();
	}
	
	/// <summary>
	/// Plays the TweenColor forward. HideBonusBanner plays the same tween in reverse.
	/// </summary>
	public void ShowBonusBanner()
	{
		bonusRoundTweener.Play(true);
	}
	
	public void HideBonusBanner()
	{
		bonusRoundTweener.Play(false);
	}
	
	//Arrow
	public void TrackChest(Chest chest)
	{
		helperArrow.TrackChest(chest);
	}
	
	//Controls
	public void InputControl_MainMenu()
	{
		if(!alreadySaved)
		{
			SaveLoadManager.instance.gameData.ammoLaser -= guy.GetLaserAmmoUsed();
			SaveLoadManager.instance.SaveData();
		}
		
		alreadySaved = false;
		inputManager.InputControl_MainMenu();
	}
	
	/// <summary>
	/// Uses the same save rule as InputControl_MainMenu before forwarding the restart.
	/// </summary>
	public void InputControl_Restart()
	{
		if(!alreadySaved)
		{
			SaveLoadManager.instance.gameData.ammoLaser -= guy.GetLaserAmmoUsed();
			SaveLoadManager.instance.SaveData();
		}
		alreadySaved = false;
		inputManager.InputControl_Restart();
	}
	
	public void InputControl_Pause()
	{
		inputManager.InputControl_Pause();
	}
	
	public void InputControl_Resume()
	{
		inputManager.InputControl_Resume();
	}
	
	public void InputControl_Left()
	{
		inputManager.InputControl_Left();
	}
	
	public void InputControl_LeftRelease()
	{
		inputManager.InputControl_LeftRelease();
	}
	
	public void InputControl_Right()
	{
		inputManager.InputControl_Right();
	}
	
	public void InputControl_RightRelease()
	{
		inputManager.InputControl_RightRelease();
	}
	
	public void InputControl_Attack()
	{
		inputManager.InputControl_Attack();
	}
	
	public void InputControl_Jump()
	{
		inputManager.InputControl_Jump();
	}
	
	public void InputControl_JumpRelease()
	{
		inputManager.InputControl_JumpRelease();
	}
	
	public void InputControl_RockOut()
	{
		inputManager.InputControl_RockOut();
	}
	
	/// <summary>
	/// Returns early while the Guy reports the laser engaged. In that case nothing is forwarded and
	/// the pips are unchanged.
	/// </summary>
	public void InputControl_Laser()
	{
		if (guy.LaserEngaged())
			return;
		
		inputManager.InputControl_Laser();
		
		// Recounts ammo after forwarding and hides every pip at an index at or above the count.
		// Pips are never shown here. For example, a count of 2 hides Ammo3 to Ammo7 and keeps
		// Ammo1 and Ammo2.
		currentAmmo = guy.GetLaserAmmoCount();
		for (int i = 0; i < hudSuperAmmo.Length; i++)
		{
			if (currentAmmo <= i)
			{
				hudSuperAmmo[i].Hide();
			}
		}
		
		// At zero ammo, both super buttons are hidden, whichever control set is in use.
		if (currentAmmo <= 0)
		{
			hudSuper.Hide();
			hudSuperBig.Hide();			
		}
	}
}
