/*
 * Drives the game's front-end menu. Start looks up every widget, tween and manager by its path in
 * the scene, then plays the intro logo animation. From there, paired Enter and Leave methods show
 * and hide the widgets of each panel: main, options, treasures, sell, the shop screens, about and
 * tips. Most Enter methods are coroutine wrappers that wait enterDelay (several set
 * GameStateManager's state first), so the new widgets appear 0.25 s after any Leave call made in
 * the same frame. The shared flags introAnimComplete, runIdleTimer and showRemoveAds coordinate
 * the intro, the idle return to it and the delayed remove-ads button. Coin purchases change
 * SaveLoadManager's game data, save it and refresh the cost labels from the serialized cost
 * tables; premium items go to StoreKit and achievements to HeyzapLib.
 */
using UnityEngine;
using System.Collections;

public class FEMenu : MonoBehaviour
{
	/// <summary>
	/// Identifies which premium item the details view is showing. A ShowDetails method stores it in
	/// purchaseID, ShowPremiumDetailsHelper picks the matching description from it, and BuyPremium
	/// maps it to a StoreKit item.
	/// </summary>
	public enum PURCHASE_ID
	{
		AUTO_RELOAD = 0,
		COIN_MULTIPLIER,
		KING_SEVEN_SEAS,
		MAXIMUM_JOHNNY,
		MAXIMUM_SUPERS,
		UPGRADE_PACK,
	}

	/// <summary>
	/// Marker passed, together with each coin pack's value string, to InjectString in Start.
	/// </summary>
	public const string STRING_COIN_TOKEN = "[VALUE]";

	/// <summary>
	/// Panel names matched by OnSceneLoaded to open one screen directly instead of the intro; any
	/// other name matches no case and changes nothing.
	/// </summary>
	public const string STRING_STORE_PANEL = "StorePanel";
	public const string STRING_TUTORIALHEARTS_PANEL = "TutorialHeartsPanel";
	public const string STRING_TUTORIALSELL_PANEL = "TutorialSellPanel";
	public const string STRING_TUTORIALSUPERS_PANEL = "TutorialSupersPanel";
	public const string STRING_TUTORIALUPGRADE_PANEL = "TutorialUpgradePanel";
	public const string STRING_COLLECTIONS_PANEL = "CollectionPanel";

	/// <summary>
	/// Achievement handles. Every unlock in this class sends achievementID on Android and
	/// achievementIDIos on iPhone, and sends nothing on any other platform.
	/// </summary>
	public HeyzapHelper.HeyzapAchievement achBigButtons;
	public HeyzapHelper.HeyzapAchievement achBuyLaser;
	public HeyzapHelper.HeyzapAchievement achBuyAmmo;
	public HeyzapHelper.HeyzapAchievement achUpgradeJohnny;
	public HeyzapHelper.HeyzapAchievement achUpgradeLaserSize;
	public HeyzapHelper.HeyzapAchievement achUpgradeLaserDuration;
	public HeyzapHelper.HeyzapAchievement achMaxJohnny;
	public HeyzapHelper.HeyzapAchievement achMaxLaserSize;
	public HeyzapHelper.HeyzapAchievement achMaxLaserDuration;
	public HeyzapHelper.HeyzapAchievement achCompletedTutorials;

	/// <summary>
	/// Texts shown by RestorePurchases, depending on whether RefreshPurchases returns true or
	/// false.
	/// </summary>
	public const string RESTORE_TEXT_SUCCESSFUL = "Purchases restored.";
	public const string RESTORE_TEXT_UNSUCCESSFUL = "Please connect to the internet.";

	/// <summary>
	/// Coin prices for buying the super laser and for one ammo purchase; BuyAmmo_Laser adds three
	/// laser charges per purchase.
	/// </summary>
	[SerializeField] private int costSuperLaser = 3500;
	[SerializeField] private int costAmmoLaser = 500;
	/// <summary>
	/// Upgrade cost tables. Laser size, laser duration and ammo box use their level directly as the
	/// index (laser size level 3 costs 1000) and show MAX once the level equals the array length, 7
	/// by default. Hearts use maxHearts - 1 as the index, so maxHearts 3 costs 1000 and MAX is
	/// reached at maxHearts 7.
	/// </summary>
	[SerializeField] private int[] costUpgradeLaserSize = new int[] { 0, 600, 800, 1000, 1200, 1400, 1600 };
	[SerializeField] private int[] costUpgradeLaserDuration = new int[] { 0, 600, 800, 1000, 1200, 1400, 1600 };
	[SerializeField] private int[] costUpgradeHearts = new int[] { 0, 10, 1000, 1500, 2000, 2500, 3000 };
	[SerializeField] private int[] costUpgradeAmmoBox = new int[] { 0, 10, 1000, 1500, 2000, 2500, 3000 };
	
	/// <summary>
	/// Singletons and scene objects cached once by Start; every later method uses these fields
	/// without looking them up again.
	/// </summary>
	private GameStateManager gameStateManager;
	private SaveLoadManager saveLoadManager;
	private Music music;
	private SfxManager sfxManager;
	private CameraLogic cameraControl;
	private UICamera uiCamera;
	private BoatFE boatFE;

	private UIPanel sunPanel;
	
	/// <summary>
	/// Set once the logo animation has finished or been skipped. LeaveIntroHelper uses it to choose
	/// between skipping the animation and fading the intro out, EnterMainHelper refuses to run
	/// without it, and ReturnToIntro clears it.
	/// </summary>
	private bool introAnimComplete = false;
	private BoxCollider introButton;
	/// <summary>
	/// Every sprite under the logo. Start makes all but Survivor and Waves fully transparent, and
	/// LeaveIntroHelper fades all of them to alpha 0.
	/// </summary>
	private UISprite[] introSprites;
	private UISprite wavesSprite;
	private UITexture sunSprite;
	private UISprite survivorSprite;
	/// <summary>
	/// Survivor's rotation as found in Start, so ReturnToIntro can put it back before the tweens
	/// replay.
	/// </summary>
	private Quaternion survivorStartRotation;
	private TweenColor wavesTween;
	private TweenPosition sunTween;
	private TweenRotation survivorTween;
	private TweenColor survivorColorTween;
	private TweenColor sTweenColor;
	private TweenScale sTweenScale;
	private TweenColor uTweenColor;
	private TweenScale uTweenScale;
	private TweenColor pTweenColor;
	private TweenScale pTweenScale;
	private TweenColor eTweenColor;
	private TweenScale eTweenScale;
	private TweenColor rTweenColor;
	private TweenScale rTweenScale;
	private TweenColor whiteFlash;
	private UILabel[] touchStart;
	/// <summary>
	/// Seconds without touch or key input on the main menu before ReturnToIntroTimer sends the game
	/// back to the intro.
	/// </summary>
	private float returnToIdleDuration = 15.0f;
	/// <summary>
	/// Delay in seconds used by the Enter helpers and by the premium details views before they show
	/// widgets.
	/// </summary>
	private float enterDelay = 0.25f;
	/// <summary>
	/// Time.time of the most recent input while the idle timer runs; each touch or key press moves
	/// it forward and restarts the 15-second window.
	/// </summary>
	private float enterMainTime = 0.0f;
	/// <summary>
	/// True while the main-menu idle timer runs. ReturnToIntroTimer sets it, which also ends
	/// IntroLoop; LeaveMain clears it, which ends the timer without a return to the intro.
	/// </summary>
	private bool runIdleTimer = false;

    // Main Panel
    private Transform ptMain;
	private WavesUIBase playButton;
	private WavesUIBase shopButton;
	private WavesUIBase treasuresButton;
	private WavesUIBase highscoresButton;
	private WavesUIBase optionsButton;
	private WavesUIBase howtoplayButton;
	private WavesUIBase removeAdsButton;
	/// <summary>
	/// Raised by EnterMainHelper and lowered by LeaveMain. The remove-ads button, shown after a
	/// half-second wait, therefore appears only if the main menu is still open when the wait ends.
	/// </summary>
	private bool showRemoveAds = false;

    // Common Panel
    private Transform ptCommon;
	private WavesUIBase letterboxTop;
	private WavesUIBase letterboxBottom;
	private WavesUIBase commonCoinTotal;
	private WavesUILabel commonLabelTotal;
	private WavesUISpriteLabel cLaserInventory;

    // Options Panel
    private Transform ptOptions;
	private WavesUIBase oTitle;
	private WavesUIBase oBackButton;
	private WavesUISlider oMusicSlider;
	private WavesUISlider oSfxSlider;
	private WavesUICheckbox oVibeToggle;
	private UISlicedSprite oVibeSwitch;
	private WavesUICheckbox oLButtonsToggle;
	private UISlicedSprite oLButtonsSwitch;
	private WavesUIBase oPurchases;
	private UIButtonMessage oPurchasesMessage;
	private WavesUIButtonLabel oConfirmPurchases;
	private Transform oLBIconTransform;

    // Treasures Panel
    private Transform ptTreasures;
	private WavesUIBase tTitle;
	private WavesUIBase tBackButton;
	private WavesUIBase tSell;
	private WavesUIBase tLargeSticky;
	private WavesUIBase tLabelQuantity;
	private WavesUIBase tLabelFlavour;
	private WavesUIBase[] tStickyGrid;
	private StickyIconTreasuresManager tStickyIconManager;

    // Sell Panel
    private Transform ptSell;
	private WavesUIBase sTitle;
	private WavesUIBase sBackButton;
	private WavesUIBase sCoinValue;
	private WavesUIBase sLabelValue;
	private WavesUIBase sLeftButton;
	private WavesUIBase sRightButton;
	private WavesUIBase sLabelSellQuantity;
	private WavesUIBase sSellButton;
	private WavesUIBase sLargeSticky;
	private WavesUIBase sLabelQuantity;

    // Shop Reload Panel
    private Transform ptShopReload;
	private WavesUIBase rTitle;
	private WavesUIBase rBackButton;
	private WavesUIBase rLaser;
	private WavesUISpriteLabel rLaserCost;
	private WavesUIBase rLaserBuy;

    // Select Supers Panel
    private Transform ptSelectSupers;
	private WavesUIBase ssmTitle;
	private WavesUIBase ssmBackButton;
	private WavesUIButtonLabel ssmShop;
	private WavesUIBase ssmContinue;
	private WavesUIBase ssmLaser;
	private WavesUIBase ssmLaserLocked;

    // Shop Premium Panel
    private Transform ptShopPremium;
	private WavesUIBase shopTitle;
	private WavesUIBase shopBackButton;
	private WavesUIBase shopBackButtonDetails;
	private WavesUIBase shopAutoReload;
	private WavesUIBase shopCoinMultiplier;
	private WavesUIBase shopKingSevenSeas;
	private WavesUIBase shopMaximumJohnny;
	private WavesUIBase shopMaximumSupers;
	private WavesUIBase shopUpgradePack;
	private WavesUIBase shopAlicia;
	private WavesUIBase shopSpeechBubble;
	private WavesUIBase shopDescAutoReload;
	private WavesUIBase shopDescCoinMultiplier;
	private WavesUIBase shopDescKingSevenSeas;
	private WavesUIBase shopDescMaximumJohnny;
	private WavesUIBase shopDescMaximumSupers;
	private WavesUIBase shopDescUpgradePack;
	private WavesUIBase shopDescWhatDoYouThink;
	private WavesUIBase shopYesButton;
	private TweenPosition autoReloadTween;
	private TweenPosition coinMultiplierTween;
	private TweenPosition kingSevenSeasTween;
	private TweenPosition maximumJohnnyTween;
	private TweenPosition maximumSupersTween;
	/// <summary>
	/// Premium item chosen by the last ShowDetails call. It is read both when the details are drawn
	/// and when BuyPremium is pressed, so the two always refer to the same item.
	/// </summary>
	private PURCHASE_ID purchaseID;
	
    // Shop Johnny Panel
    private Transform ptShopJohnny;
	private WavesUIBase sjTitle;
	private WavesUIBase sjBack;
	private WavesUIBase sjHealth;
	private WavesUIBase sjHealthUpgrade;
	private WavesUISpriteLabel sjHealthCost;
	private WavesUIBase sjHealthBuy;
	private WavesUIBase sjHealthMax;
	private WavesUIBase sjAmmoCase;
	private WavesUIBase sjAmmoCaseUpgrade;
	private WavesUISpriteLabel sjAmmoCaseCost;
	private WavesUIBase sjAmmoCaseBuy;
	private WavesUIBase sjAmmoCaseMax;
	private WavesUIBase sjInfo;

    // Shop Supers Panel
    private Transform ptShopSupers;
	private WavesUIBase ssTitle;
	private WavesUIBase ssBackButton;
	private WavesUIBase ssLaser;
	private WavesUISpriteLabel ssLaserCost;
	private WavesUIBase ssLaserBuy;
	private WavesUIBase ssLaserBought;
	private WavesUIBase ssInfo;

    // Shop Coins Panel
    private Transform ptShopCoins;
	private WavesUIBase coinsTitle;
	private WavesUIBase coinsBackButton;
	private WavesUIBase coinsHandful;
	private WavesUIBase coinsHandfulCost;
	private WavesUIBase coinsHandfulBuy;
	private WavesUIBase coinsBucket;
	private WavesUIBase coinsBucketCost;
	private WavesUIBase coinsBucketBuy;
	private WavesUIBase coinsChest;
	private WavesUIBase coinsChestCost;
	private WavesUIBase coinsChestBuy;
	private WavesUIBase coinsBoatload;
	private WavesUIBase coinsBoatloadCost;
	private WavesUIBase coinsBoatloadBuy;
	private WavesUIBase coinsInfo;

    // ShopSelect Panel
    private Transform ptShopSelect;
	private WavesUIBase shopSelectTitle;
	private WavesUIBase shopSelectBack;
	private WavesUIBase shopSelectGetCoins;
	private WavesUIBase shopSelectPremium;
	private WavesUIBase shopSelectReload;
	private WavesUIBase shopSelectSuperMoves;
	private WavesUIBase shopSelectUpgradeJohnny;
	private WavesUIBase shopSelectUpgradeSupers;
	
    // UpgradeLaser Panel
    private Transform ptUpgradeLaser;
	private WavesUIBase sulTitle;
	private WavesUIBase sulBack;
	private WavesUIBase sulSize;
	private WavesUIBase sulSizeUpgrade;
	private WavesUISpriteLabel sulSizeCost;
	private WavesUIBase sulSizeBuy;
	private WavesUIBase sulSizeMax;
	private WavesUIBase sulDuration;
	private WavesUIBase sulDurationUpgrade;
	private WavesUISpriteLabel sulDurationCost;
	private WavesUIBase sulDurationBuy;
	private WavesUIBase sulDurationMax;
	private WavesUIBase sulInfo;

    // About Panel
    private Transform ptAbout;
	private WavesUIBase aboutTitle;
	private WavesUIBase aboutBack;
	private WavesUIBase aboutGetGames;
	private WavesUIBase aboutFanPage;
	private WavesUIBase aboutVideo;
	private WavesUIBase aboutTips;
	private WavesUIBase aboutLike;
	private WavesUIBase aboutPlus;

    // Tips and Tricks Panel
    private Transform ptTips;
	private WavesUIBase tipsCommon;
	private WavesUIBase tipsCommonBack;
	private WavesUIBase tipsCommonNext;
	private WavesUIBase tipsCarolina;
	private WavesUIBase tipsJohnny;
	private WavesUIBase tipsMines;

	
    #region StartBlock
	
	/// <summary>
	/// Finds every reference by its path in the hierarchy, so a renamed or moved child makes
	/// FindChild return null and the chained GetComponent throw. Start also seeds the audio
	/// preferences, writes the cost labels from the saved game data, enables every child UIPanel
	/// and finally starts the intro tweens through EnterIntro.
	/// </summary>
	public void Start()
	{
		Transform thisTransform = transform;

		gameStateManager = GameStateManager.instance;
		saveLoadManager = SaveLoadManager.instance;
		music = Music.instance;
		sfxManager = SfxManager.instance;
		// Found through a global scene search, unlike the UI children below, which are found
		// relative to this object.
		cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
		uiCamera = thisTransform.FindChild("UICamera").GetComponent<UICamera>();

        // Saved progress, read below to choose the initial cost labels and button text.
        GameDataVO vo = saveLoadManager.gameData;
        boatFE = GameObject.Find("MainGameObjectPanel/Boat").GetComponent<BoatFE>();


        //Intro Panel
        sunPanel = thisTransform.FindChild("UICamera/Panel_Sun").GetComponent<UIPanel>();
		// The logo's collider is the intro's tap target; EnterIntro and ReturnToIntro enable it,
		// and LeaveIntroHelper disables it once the intro fades away.
		introButton = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo").GetComponent<BoxCollider>();
        wavesTween = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/Waves").GetComponent<TweenColor>();
        sunTween = thisTransform.FindChild("UICamera/Panel_Sun/Intro/Anchor_Center/Logo/SunTweener").GetComponent<TweenPosition>();
        sunSprite = thisTransform.FindChild("UICamera/Panel_Sun/Intro/Anchor_Center/Logo/SunTweener/Sun").GetComponent<UITexture>();
        survivorTween = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/TweenerSurvivor/Survivor").GetComponent<TweenRotation>();
		survivorColorTween = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/TweenerSurvivor/Survivor").GetComponent<TweenColor>();
        sTweenColor = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/SuperLetters/TweenerS").GetComponent<TweenColor>();
        sTweenScale = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/SuperLetters/TweenerS").GetComponent<TweenScale>();
        uTweenColor = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/SuperLetters/TweenerU").GetComponent<TweenColor>();
		uTweenScale = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/SuperLetters/TweenerU").GetComponent<TweenScale>();
        pTweenColor = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/SuperLetters/TweenerP").GetComponent<TweenColor>();
		pTweenScale = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/SuperLetters/TweenerP").GetComponent<TweenScale>();
        eTweenColor = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/SuperLetters/TweenerE").GetComponent<TweenColor>();
		eTweenScale = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/SuperLetters/TweenerE").GetComponent<TweenScale>();
        rTweenColor = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/SuperLetters/TweenerR").GetComponent<TweenColor>();
		rTweenScale = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/SuperLetters/TweenerR").GetComponent<TweenScale>();
        whiteFlash = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/WhiteFlash").GetComponent<TweenColor>();
        // Includes inactive labels, so the blinking in IntroLoop and the alpha changes elsewhere
        // reach every touch-to-start label.
        touchStart = thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo/TouchStart").GetComponentsInChildren<UILabel>(true);

		// Collected including inactive children, so sprites that start hidden are faded as well.
		introSprites = Utilities.ConvertComponents<Component, UISprite>(thisTransform.FindChild("UICamera/Panel/Intro/Anchor_Center/Logo").GetComponentsInChildren<UISprite>(true));

		// Survivor and Waves keep their colour and are kept in fields for the intro logic. Every
		// other logo sprite starts at alpha 0 and only appears through its tween.
		for (int i = 0; i < introSprites.Length; i++)
		{
			if (introSprites[i].gameObject.name == "Survivor")
			{
				survivorSprite = introSprites[i].gameObject.GetComponent<UISprite>();
				survivorStartRotation = introSprites[i].transform.localRotation;
			}
			else if (introSprites[i].gameObject.name == "Waves")
			{
				wavesSprite = introSprites[i].gameObject.GetComponent<UISprite>();
			}
			else
			{
				Color c = introSprites[i].color;
				c.a = 0;
				introSprites[i].color = c;
			}
		}

		// Main
		ptMain = thisTransform.FindChild("UICamera/Panel/Main");
			playButton = ptMain.FindChild("Anchor_BottomRight/Button_Play").GetComponent<WavesUIBase>();
			shopButton = ptMain.FindChild("Anchor_BottomRight/Button_Shop").GetComponent<WavesUIBase>();
			treasuresButton = ptMain.FindChild("Anchor_BottomRight/Button_Treasures").GetComponent<WavesUIBase>();
			highscoresButton = ptMain.FindChild("Anchor_BottomLeft/Button_HighScores").GetComponent<WavesUIBase>();
			optionsButton = ptMain.FindChild("Anchor_BottomLeft/Button_Options").GetComponent<WavesUIBase>();
			howtoplayButton = ptMain.FindChild("Anchor_BottomLeft/Button_HowToPlay").GetComponent<WavesUIBase>();
			removeAdsButton = ptMain.FindChild("Anchor_BottomRight/Button_RemoveAds").GetComponent<WavesUIBase>();

		// Common
		ptCommon = thisTransform.FindChild("UICamera/Panel/Common");
			letterboxTop = ptCommon.FindChild("Anchor_Top/LetterboxTop").GetComponent<WavesUIBase>();
			letterboxBottom = ptCommon.FindChild("Anchor_Bottom/LetterboxBottom").GetComponent<WavesUIBase>();
			commonCoinTotal = ptCommon.FindChild("Anchor_Top/Icon_Coin").GetComponent<WavesUIBase>();
			commonLabelTotal = ptCommon.FindChild("Anchor_Top/Label_TotalCoins").GetComponent<WavesUILabel>();
			cLaserInventory = ptCommon.FindChild("Anchor_BottomRight/Inventory_Laser").GetComponent<WavesUISpriteLabel>();

		// Options
		ptOptions = thisTransform.FindChild("UICamera/Panel/Options");
			oTitle = ptOptions.FindChild("Anchor_TopLeft/Title_Options").GetComponent<WavesUIBase>();
			oBackButton = ptOptions.FindChild("Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			oMusicSlider = ptOptions.FindChild("Anchor_Right/MusicVolume").GetComponent<WavesUISlider>();
			oSfxSlider = ptOptions.FindChild("Anchor_Right/SfxVolume").GetComponent<WavesUISlider>();

			// Volumes default to full (1.0) on first run, so the sliders below always have a
			// stored value to read.
			if (!PlayerPrefs.HasKey("MusicVolume"))
			{
				PlayerPrefs.SetFloat("MusicVolume", 1.0f);	
			}

			if (!PlayerPrefs.HasKey("SfxVolume"))
			{
				PlayerPrefs.SetFloat("SfxVolume", 1.0f);	
			}

			oMusicSlider.SetSliderValue(PlayerPrefs.GetFloat("MusicVolume"));
			oSfxSlider.SetSliderValue(PlayerPrefs.GetFloat("SfxVolume"));

			// With no stored key, vibration defaults to on and large buttons to off. The
			// checkboxes further down are set from the stored ints, and a missing key reads as 0.
			if (!PlayerPrefs.HasKey("Vibrate"))
			{
				Vibration.isVibrateOn = true;	
			}

			if (!PlayerPrefs.HasKey("LargeButtons"))
			{
				LargeButtons.isLargeButtons = false;	
			}

			oVibeToggle = ptOptions.FindChild("Anchor_Left/Vibration").GetComponent<WavesUICheckbox>();
			oVibeSwitch = ptOptions.FindChild("Anchor_Left/Vibration/Checkbox/Switch").GetComponent<UISlicedSprite>();
			oLButtonsToggle = ptOptions.FindChild("Anchor_Left/LargeButtons").GetComponent<WavesUICheckbox>();
			oLButtonsSwitch = ptOptions.FindChild("Anchor_Left/LargeButtons/Checkbox/Switch").GetComponent<UISlicedSprite>();
			oLBIconTransform = ptOptions.FindChild("Anchor_Left/LargeButtons/Icon").transform;
			oPurchases = ptOptions.FindChild("Anchor_Left/Purchases").GetComponent<WavesUIButtonBase>();
			oConfirmPurchases = ptOptions.FindChild("Anchor_Center/RestoreConfirmButton").GetComponent<WavesUIButtonLabel>();

			// Sizes the large-buttons icon to the current LargeButtons flag before the options
			// panel is first shown.
			AdjustLargeButtonsScale();

		// Treasures
		ptTreasures = thisTransform.FindChild("UICamera/Panel/Treasures");
			tTitle = ptTreasures.FindChild("Anchor_TopLeft/Title_Treasures").GetComponent<WavesUIBase>();
			tBackButton = ptTreasures.FindChild("Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			tSell = ptTreasures.FindChild("Anchor_Left/Button_Sell").GetComponent<WavesUIBase>();
			tLargeSticky = ptTreasures.FindChild("Anchor_Left/Button_Large").GetComponent<WavesUIBase>();
			tLabelQuantity =ptTreasures.FindChild("Anchor_Left/Label_Quantity").GetComponent<WavesUIBase>();
			tLabelFlavour = ptTreasures.FindChild("Anchor_Center/Label_Flavour").GetComponent<WavesUIBase>();
			// Includes inactive grid cells, so EnterTreasures and LeaveTreasures show and hide
			// every cell.
			tStickyGrid = ptTreasures.FindChild("Anchor_Center/StickyGrid").GetComponentsInChildren<WavesUIBase>(true);
			tStickyIconManager = ptTreasures.FindChild("Anchor_Left/Button_Large/StickyIcons").GetComponent<StickyIconTreasuresManager>();

		// Sell
		ptSell = thisTransform.FindChild("UICamera/Panel/Sell");
			sTitle = ptSell.FindChild("Anchor_TopLeft/Title_Sell").GetComponent<WavesUIBase>();
			sBackButton = ptSell.FindChild("Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			sCoinValue = ptSell.FindChild("Anchor_Center/Icon_Coin").GetComponent<WavesUIBase>();
			sLabelValue = ptSell.FindChild("Anchor_Center/Label_SellValue").GetComponent<WavesUIBase>();
			sLeftButton = ptSell.FindChild("Anchor_Center/Button_Left").GetComponent<WavesUIBase>();
			sRightButton = ptSell.FindChild("Anchor_Center/Button_Right").GetComponent<WavesUIBase>();
			sLabelSellQuantity = ptSell.FindChild("Anchor_Center/Label_SellQuantity").GetComponent<WavesUIBase>();
			sSellButton = ptSell.FindChild("Anchor_Center/Button_Sell").GetComponent<WavesUIBase>();
			sLargeSticky = ptSell.FindChild("Anchor_Left/Button_Large").GetComponent<WavesUIBase>();
			sLabelQuantity = ptSell.FindChild("Anchor_Left/Label_Quantity").GetComponent<WavesUIBase>();

		// Shop Reload
		ptShopReload = thisTransform.FindChild("UICamera/Panel/ShopReload");
			rTitle = ptShopReload.FindChild("Anchor_TopLeft/Title_Reload").GetComponent<WavesUIBase>();
			rBackButton = ptShopReload.FindChild("Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			rLaser = ptShopReload.FindChild("Anchor_Left/Laser").GetComponent<WavesUIBase>();
			rLaserCost = ptShopReload.FindChild("Anchor_Center/Cost_Laser").GetComponent<WavesUISpriteLabel>();
			rLaserBuy = ptShopReload.FindChild("Anchor_Right/Button_BuyLaser").GetComponent<WavesUIBase>();
			// The reload price label is set once from costAmmoLaser and is not rewritten anywhere
			// else in this class.
			rLaserCost.SetLabelText(costAmmoLaser);

		// Select Supers
		ptSelectSupers = thisTransform.FindChild("UICamera/Panel/SelectSuper");
			ssmTitle = ptSelectSupers.FindChild("Anchor_TopLeft/Title_Supers").GetComponent<WavesUIBase>();
			ssmBackButton = ptSelectSupers.FindChild("Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			ssmShop = ptSelectSupers.FindChild("Anchor_BottomRight/Button_GetMore").GetComponent<WavesUIButtonLabel>();
			ssmContinue = ptSelectSupers.FindChild("Anchor_BottomRight/Button_Continue").GetComponent<WavesUIBase>();
			ssmLaser = ptSelectSupers.FindChild("Anchor_Center/Button_Laser").GetComponent<WavesUIBase>();
			ssmLaserLocked = ptSelectSupers.FindChild("Anchor_Center/Button_Laser_Locked").GetComponent<WavesUIBase>();
			// The button text depends on whether the super laser is owned. BuySuper_Laser switches
			// it to the reload text after a purchase.
			ssmShop.SetLabelText((vo.superLaser) ? "RELOAD YOUR SUPERS!" : "GET SUPER MOVES!");

		// Shop Premium
		ptShopPremium = thisTransform.FindChild("UICamera/Panel/ShopPremium");
			shopTitle = ptShopPremium.FindChild("Anchor_TopLeft/Title_Premium").GetComponent<WavesUIBase>();
			shopBackButton = ptShopPremium.FindChild("Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			shopBackButtonDetails = ptShopPremium.FindChild("Anchor_BottomLeft/Button_Back_Details").GetComponent<WavesUIBase>();
			shopAutoReload = ptShopPremium.FindChild("Anchor_Right/AutoReloadSupers").GetComponent<WavesUIBase>();
			shopCoinMultiplier = ptShopPremium.FindChild("Anchor_Right/CoinMultiplier").GetComponent<WavesUIBase>();
			shopKingSevenSeas = ptShopPremium.FindChild("Anchor_Right/KingOfTheSevenSeas").GetComponent<WavesUIBase>();
			shopMaximumJohnny = ptShopPremium.FindChild("Anchor_Right/MaximumJohnny").GetComponent<WavesUIBase>();
			shopMaximumSupers = ptShopPremium.FindChild("Anchor_Right/MaximumSupers").GetComponent<WavesUIBase>();
			shopUpgradePack = ptShopPremium.FindChild("Anchor_Right/UpgradePack").GetComponent<WavesUIBase>();
			shopAlicia = ptShopPremium.FindChild("Anchor_Bottom/Alicia").GetComponent<WavesUIBase>();
			shopSpeechBubble = ptShopPremium.FindChild("Anchor_Right/SpeechBubble").GetComponent<WavesUIBase>();
			shopDescAutoReload = ptShopPremium.FindChild("Anchor_Right/Descriptions/AutoReload").GetComponent<WavesUIBase>();
			shopDescCoinMultiplier = ptShopPremium.FindChild("Anchor_Right/Descriptions/CoinMultiplier").GetComponent<WavesUIBase>();
			shopDescKingSevenSeas = ptShopPremium.FindChild("Anchor_Right/Descriptions/KingOfTheSevenSeas").GetComponent<WavesUIBase>();
			shopDescMaximumJohnny = ptShopPremium.FindChild("Anchor_Right/Descriptions/MaximumJohnny").GetComponent<WavesUIBase>();
			shopDescMaximumSupers = ptShopPremium.FindChild("Anchor_Right/Descriptions/MaximumSupers").GetComponent<WavesUIBase>();
			shopDescUpgradePack = ptShopPremium.FindChild("Anchor_Right/Descriptions/UpgradePack").GetComponent<WavesUIBase>();
			shopDescWhatDoYouThink = ptShopPremium.FindChild("Anchor_Right/Descriptions/WhatDoYouThink").GetComponent<WavesUIBase>();
			shopYesButton = ptShopPremium.FindChild("Anchor_Right/Button_Yes").GetComponent<WavesUIBase>();
			// Slide tweens for five of the six premium items. They play forward when an item's
			// details open and backwards when the details close; the upgrade pack has no tween.
			autoReloadTween = shopAutoReload.gameObject.GetComponent<TweenPosition>();
			coinMultiplierTween = shopCoinMultiplier.gameObject.GetComponent<TweenPosition>();
			kingSevenSeasTween = shopKingSevenSeas.gameObject.GetComponent<TweenPosition>();
			maximumJohnnyTween = shopMaximumJohnny.gameObject.GetComponent<TweenPosition>();
			maximumSupersTween = shopMaximumSupers.gameObject.GetComponent<TweenPosition>();

		// Shop Johnny
		ptShopJohnny = thisTransform.FindChild("UICamera/Panel/ShopJohnny");
			sjTitle = ptShopJohnny.FindChild("Anchor_TopLeft/Title_Johnny").GetComponent<WavesUIBase>();
			sjBack = ptShopJohnny.FindChild("Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			sjHealth = ptShopJohnny.FindChild("Anchor_Left/IconSprite_Health").GetComponent<WavesUISpriteLabel>();
			sjHealthUpgrade = ptShopJohnny.FindChild("Anchor_Left/Health_UpgradeBar").GetComponent<WavesUIBase>();
			sjHealthCost = ptShopJohnny.FindChild("Anchor_Center/Cost_Health").GetComponent<WavesUISpriteLabel>();
			sjHealthBuy = ptShopJohnny.FindChild("Anchor_Right/Button_BuyHealth").GetComponent<WavesUIBase>();
			sjHealthMax = ptShopJohnny.FindChild("Anchor_Right/Button_MaxHealth").GetComponent<WavesUIBase>();
			sjAmmoCase = ptShopJohnny.FindChild("Anchor_Left/IconSprite_AmmoCase").GetComponent<WavesUISpriteLabel>();
			sjAmmoCaseUpgrade = ptShopJohnny.FindChild("Anchor_Left/AmmoCase_UpgradeBar").GetComponent<WavesUIBase>();
			sjAmmoCaseCost = ptShopJohnny.FindChild("Anchor_Center/Cost_AmmoCase").GetComponent<WavesUISpriteLabel>();
			sjAmmoCaseBuy = ptShopJohnny.FindChild("Anchor_Right/Button_BuyAmmoCase").GetComponent<WavesUIBase>();
			sjAmmoCaseMax = ptShopJohnny.FindChild("Anchor_Right/Button_MaxAmmoCase").GetComponent<WavesUIBase>();
			sjInfo = ptShopJohnny.FindChild("Anchor_BottomRight/Info").GetComponent<WavesUIBase>();
			// Initial cost labels from the saved levels. For hearts, maxHearts 4 shows
			// costUpgradeHearts[3], which is 1500, and 7 or more shows MAX (7 matches the default
			// array length). For ammo, ammoLevel 2 shows 1000, and a level at the array length
			// shows MAX.
			sjHealthCost.SetLabelText((vo.maxHearts < 7) ? costUpgradeHearts[vo.maxHearts - 1].ToString() : "MAX");
			sjAmmoCaseCost.SetLabelText((vo.ammoLevel >= costUpgradeAmmoBox.Length) ? "MAX" : costUpgradeAmmoBox[vo.ammoLevel].ToString());

		// Shop Supers
		ptShopSupers = thisTransform.FindChild("UICamera/Panel/ShopSupers");
			ssTitle = ptShopSupers.FindChild("Anchor_TopLeft/Title_Supers").GetComponent<WavesUIBase>();
			ssBackButton = ptShopSupers.FindChild("Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			ssLaser = ptShopSupers.FindChild("Anchor_Left/Laser").GetComponent<WavesUIBase>();
			ssLaserCost = ptShopSupers.FindChild("Anchor_Center/Cost_Laser").GetComponent<WavesUISpriteLabel>();
			ssLaserBuy = ptShopSupers.FindChild("Anchor_Right/Button_BuyLaser").GetComponent<WavesUIBase>();
			ssLaserBought = ptShopSupers.FindChild("Anchor_Right/Button_BoughtLaser").GetComponent<WavesUIBase>();
			ssInfo = ptShopSupers.FindChild("Anchor_BottomRight/Info").GetComponent<WavesUIBase>();
			// The super laser price never changes, so its label is written once here.
			ssLaserCost.SetLabelText(costSuperLaser.ToString());

		// Shop Coins
		ptShopCoins = thisTransform.FindChild("UICamera/Panel/ShopCoins");
			coinsTitle = ptShopCoins.FindChild("Anchor_TopLeft/Title_Coins").GetComponent<WavesUIBase>();
			coinsBackButton = ptShopCoins.FindChild("Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			// The four coin pack labels, for pack indices 0 to 3, each receive PurchaseHandler's
			// value string for their index along with STRING_COIN_TOKEN.
			coinsHandful = ptShopCoins.FindChild("Anchor_Left/Handful").GetComponent<WavesUIBase>();
			(coinsHandful as WavesUISpriteLabel).InjectString(PurchaseHandler.GetCoinValueString(0), STRING_COIN_TOKEN);
			coinsHandfulCost = ptShopCoins.FindChild("Anchor_Center/Cost_Handful").GetComponent<WavesUIBase>();
			coinsHandfulBuy = ptShopCoins.FindChild("Anchor_Right/Button_BuyHandful").GetComponent<WavesUIBase>();
			coinsBucket = ptShopCoins.FindChild("Anchor_Left/Bucket").GetComponent<WavesUIBase>();
			(coinsBucket as WavesUISpriteLabel).InjectString(PurchaseHandler.GetCoinValueString(1), STRING_COIN_TOKEN);
			coinsBucketCost = ptShopCoins.FindChild("Anchor_Center/Cost_Bucket").GetComponent<WavesUIBase>();
			coinsBucketBuy = ptShopCoins.FindChild("Anchor_Right/Button_BuyBucket").GetComponent<WavesUIBase>();
			coinsChest = ptShopCoins.FindChild("Anchor_Left/Chest").GetComponent<WavesUIBase>();
			(coinsChest as WavesUISpriteLabel).InjectString(PurchaseHandler.GetCoinValueString(2), STRING_COIN_TOKEN);
			coinsChestCost = ptShopCoins.FindChild("Anchor_Center/Cost_Chest").GetComponent<WavesUIBase>();
			coinsChestBuy = ptShopCoins.FindChild("Anchor_Right/Button_BuyChest").GetComponent<WavesUIBase>();
			coinsBoatload = ptShopCoins.FindChild("Anchor_Left/Boatload").GetComponent<WavesUIBase>();
			(coinsBoatload as WavesUISpriteLabel).InjectString(PurchaseHandler.GetCoinValueString(3), STRING_COIN_TOKEN);
			coinsBoatloadCost = ptShopCoins.FindChild("Anchor_Center/Cost_Boatload").GetComponent<WavesUIBase>();
			coinsBoatloadBuy = ptShopCoins.FindChild("Anchor_Right/Button_BuyBoatload").GetComponent<WavesUIBase>();
			coinsInfo = ptShopCoins.FindChild("Anchor_BottomRight/Info").GetComponent<WavesUIBase>();

		// Shop Select
		ptShopSelect = thisTransform.FindChild("UICamera/Panel/ShopSelect");
			shopSelectTitle = ptShopSelect.FindChild("Anchor_TopLeft/Title_Shop").GetComponent<WavesUIBase>();
			shopSelectBack = ptShopSelect.FindChild("Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			shopSelectGetCoins = ptShopSelect.FindChild("Anchor_Center/Button_GetCoins").GetComponent<WavesUIBase>();
			shopSelectPremium = ptShopSelect.FindChild("Anchor_Center/Button_PremiumItems").GetComponent<WavesUIBase>();
			shopSelectReload = ptShopSelect.FindChild("Anchor_Center/Button_ReloadSupers").GetComponent<WavesUIBase>();
			shopSelectSuperMoves = ptShopSelect.FindChild("Anchor_Center/Button_SuperMoves").GetComponent<WavesUIBase>();
			shopSelectUpgradeJohnny = ptShopSelect.FindChild("Anchor_Center/Button_UpgradeJohnny").GetComponent<WavesUIBase>();
			shopSelectUpgradeSupers = ptShopSelect.FindChild("Anchor_Center/Button_UpgradeSupers").GetComponent<WavesUIBase>();

		// Upgrade Laser
		ptUpgradeLaser = thisTransform.FindChild("UICamera/Panel/ShopLaserGun");
			sulTitle = ptUpgradeLaser.FindChild("Anchor_TopLeft/Title_LaserGun").GetComponent<WavesUIBase>();
			sulBack = ptUpgradeLaser.FindChild("Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			sulSize = ptUpgradeLaser.FindChild("Anchor_Left/Size").GetComponent<WavesUIBase>();
			sulSizeUpgrade = ptUpgradeLaser.FindChild("Anchor_Left/Size_UpgradeBar").GetComponent<WavesUIBase>();
			sulSizeCost = ptUpgradeLaser.FindChild("Anchor_Center/Cost_Size").GetComponent<WavesUISpriteLabel>();
			sulSizeBuy = ptUpgradeLaser.FindChild("Anchor_Right/Button_BuySize").GetComponent<WavesUIBase>();
			sulSizeMax = ptUpgradeLaser.FindChild("Anchor_Right/Button_MaxSize").GetComponent<WavesUIBase>();
			sulDuration = ptUpgradeLaser.FindChild("Anchor_Left/Duration").GetComponent<WavesUIBase>();
			sulDurationUpgrade = ptUpgradeLaser.FindChild("Anchor_Left/Duration_UpgradeBar").GetComponent<WavesUIBase>();
			sulDurationCost = ptUpgradeLaser.FindChild("Anchor_Center/Cost_Duration").GetComponent<WavesUISpriteLabel>();
			sulDurationBuy = ptUpgradeLaser.FindChild("Anchor_Right/Button_BuyDuration").GetComponent<WavesUIBase>();
			sulDurationMax = ptUpgradeLaser.FindChild("Anchor_Right/Button_MaxDuration").GetComponent<WavesUIBase>();
			sulInfo = ptUpgradeLaser.FindChild("Anchor_BottomRight/Info").GetComponent<WavesUIBase>();
			// The laser upgrades use the same direct indexing: laserSize 0 shows 0, laserSize 2
			// shows 800, and a level of 7 shows MAX.
			sulSizeCost.SetLabelText((vo.laserSize >= costUpgradeLaserSize.Length) ? "MAX" : costUpgradeLaserSize[vo.laserSize].ToString());
			sulDurationCost.SetLabelText((vo.laserDuration >= costUpgradeLaserDuration.Length) ? "MAX" : costUpgradeLaserDuration[vo.laserDuration].ToString());

		// About
		ptAbout = thisTransform.FindChild("UICamera/Panel/About");
			aboutTitle = ptAbout.FindChild("Anchor_TopLeft/Title_SuperWavesLogo").GetComponent<WavesUIBase>();
			aboutBack = ptAbout.FindChild("Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			aboutGetGames = ptAbout.FindChild("Anchor_Center/Button_GetGames").GetComponent<WavesUIBase>();
			aboutFanPage = ptAbout.FindChild("Anchor_Center/Button_FanPage").GetComponent<WavesUIBase>();
			aboutVideo = ptAbout.FindChild("Anchor_Center/Button_Video").GetComponent<WavesUIBase>();
			aboutTips = ptAbout.FindChild("Anchor_Center/Button_Tips").GetComponent<WavesUIBase>();
			aboutLike = ptAbout.FindChild("Anchor_Center/Button_Like").GetComponent<WavesUIBase>();
			aboutPlus = ptAbout.FindChild("Anchor_Center/Button_Plus").GetComponent<WavesUIBase>();

		// Tips
		ptTips = thisTransform.FindChild("UICamera/Panel/Tips");
			tipsCommon = ptTips.FindChild("Common").GetComponent<WavesUIBase>();
			tipsCommonBack = ptTips.FindChild("CommonButtons/Anchor_BottomLeft/Button_Back").GetComponent<WavesUIBase>();
			tipsCommonNext = ptTips.FindChild("CommonButtons/Anchor_Top/Button_Next").GetComponent<WavesUIBase>();
			tipsCarolina = ptTips.FindChild("Tips_Carolina").GetComponent<WavesUIBase>();
			tipsJohnny = ptTips.FindChild("Tips_Johnny").GetComponent<WavesUIBase>();
			tipsMines = ptTips.FindChild("Tips_Mines").GetComponent<WavesUIBase>();

		// GetInt returns 0 for a missing key, so each checkbox starts on only when its stored
		// value is exactly 1.
		if (PlayerPrefs.GetInt("Vibrate") == 1)
		{
			oVibeToggle.SetCheckbox(true);
		}
		else
		{
			oVibeToggle.SetCheckbox(false);	
		}

		if (PlayerPrefs.GetInt("LargeButtons") == 1)
		{
			oLButtonsToggle.SetCheckbox(true);
		}
		else
		{
			oLButtonsToggle.SetCheckbox(false);	
		}

        // Make all panels visible at the start
		UIPanel[] panels = gameObject.GetComponentsInChildren<UIPanel>();
        // Every child panel is switched on here; individual widgets are then shown and hidden
        // through their own Show and Hide calls.
        foreach (UIPanel panel in panels)
        {
            panel.enabled = true;
        }

        // Start with Intro Panel
		EnterIntro();
	}

	#endregion

	
	#region Sell

	/// <summary>
	/// Runs after a sale: refreshes the coin label, then goes from the sell screen back to the
	/// treasures screen, whose helper waits enterDelay before showing it.
	/// </summary>
	public void Sold()
	{
		UpdateCoinTotal();
		LeaveSell();
		EnterTreasures();
	}

	/// <summary>
	/// Writes the saved coin total, truncated to int, into the shared label. Update calls this
	/// every frame.
	/// </summary>
	public void UpdateCoinTotal()
	{
		commonLabelTotal.SetLabelText((int)SaveLoadManager.instance.gameData.coins);
	}

	#endregion


	#region Intro Transitions

	/// <summary>
	/// Runs the end-of-intro effects only on the first call: hit sound, white flash, visible
	/// touch-to-start labels, IntroLoop and boat snoring. Later calls, while the flag is still set,
	/// only reassign it.
	/// </summary>
	public void IntroAnimComplete()
	{
        if (!introAnimComplete)
		{
            WhackWithGuy();

			// Reset before Play so the flash starts from its first frame each time, not from where
			// the previous flash ended.
			whiteFlash.Reset();
			whiteFlash.Play(true);

            for (int i = 0; i < touchStart.Length; i++)
            {
                Color c = touchStart[i].color;
                c.a = 1;
                touchStart[i].color = c;
            }

			StartCoroutine(IntroLoop());
			boatFE.EnableSnoring();
		}

        introAnimComplete = true;
	}

	/// <summary>
	/// Idle path back from the main menu. It hides the main widgets, moves the camera back, and
	/// puts the logo tweens, sun clip and sprite alphas at their start. It then fades the waves
	/// sprite in before replaying the intro through EnterIntro.
	/// </summary>
	public IEnumerator ReturnToIntro()
	{
		LeaveMain();
        // Cleared before the fade so a tap during it takes LeaveIntroHelper's skip branch again,
        // just as on first launch.
        introAnimComplete = false;
        introButton.enabled = true;
        survivorSprite.transform.localRotation = survivorStartRotation;
        Color color = survivorSprite.color;
        color.a = 1;
        survivorSprite.color = color;
        // Uses the same slow zoom speed as LeaveIntroHelper, aimed back at the intro viewpoint
        // (-120, 210, 345).
        cameraControl.zoomSpeed = 0.001f;
        cameraControl.SetTargetX(-120.0f);
        cameraControl.SetTargetY(210.0f);
        cameraControl.SetTargetZ(345.0f);

        // Reset all the tweens to the "start" position
        sunPanel.clipRange = new Vector4(200.0f, 300.0f, sunPanel.clipRange.z, sunPanel.clipRange.w);
        // The logo tweens are reset here and played again only by EnterIntro after the fade, so
        // the logo stays at its start state while the waves fade in.
        wavesTween.Reset();
        sunTween.Reset();
        survivorTween.Reset();
		survivorColorTween.Reset();
        sTweenColor.Reset();
		sTweenScale.Reset();
        uTweenColor.Reset();
		uTweenScale.Reset();
        pTweenColor.Reset();
		pTweenScale.Reset();
        eTweenColor.Reset();
		eTweenScale.Reset();
        rTweenColor.Reset();
		rTweenScale.Reset();
		// The sun is placed at its tween's start position and made opaque again, because
		// LeaveIntroHelper faded it to alpha 0.
		sunTween.transform.localPosition = sunTween.from;
		color = sunSprite.color;
		color.a = 1;
		sunSprite.color = color;

		// Adds Time.smoothDeltaTime to the alpha each frame, so from 0 the waves reach full
		// opacity after about one second. The loop stops early if the intro is skipped meanwhile,
		// and then EnterIntro is not called.
		color = new Color(0, 0, 0, 0);
        while (color.a < 1 && !introAnimComplete)
        {
            color.a = Mathf.Clamp01(color.a + Time.smoothDeltaTime);
            wavesSprite.color = color;
            yield return 0;
        }

        if (!introAnimComplete)
        {
            EnterIntro();
        }
    }

	/// <summary>
	/// Re-enables the logo collider so a tap can reach LeaveIntro, and plays every logo tween
	/// forward from the state it was last reset to.
	/// </summary>
	public void EnterIntro()
	{
        introButton.enabled = true;
        wavesTween.Play(true);
        sunTween.Play(true);
        survivorTween.Play(true);
		survivorColorTween.Play(true);
        sTweenColor.Play(true);
		sTweenScale.Play(true);
        uTweenColor.Play(true);
		uTweenScale.Play(true);
        pTweenColor.Play(true);
		pTweenScale.Play(true);
        eTweenColor.Play(true);
		eTweenScale.Play(true);
        rTweenColor.Play(true);
		rTweenScale.Play(true);
	}

	/// <summary>
	/// Coroutine entry; what a call does depends on introAnimComplete, as handled in
	/// LeaveIntroHelper.
	/// </summary>
	public void LeaveIntro()
	{
		StartCoroutine(LeaveIntroHelper());
	}

	/// <summary>
	/// Two-tap behaviour. While the animation is still running, a call skips it to the end and
	/// marks it complete. Once it is complete, a call plays the coin sound, disables the logo
	/// collider, moves the camera toward (-35, 115, 240) and fades the intro away.
	/// </summary>
	public IEnumerator LeaveIntroHelper()
	{
		if (introAnimComplete)
		{
			CoinCollect();

            introButton.enabled = false;
			bool continueFadeLoop = true;
            cameraControl.zoomSpeed = 0.001f;
            cameraControl.SetTargetX(-35);
            cameraControl.SetTargetY(115);
            cameraControl.SetTargetZ(240);

            // The touch-to-start labels vanish at once rather than fading, so they are gone before
            // the fade loop begins.
            for (int i = 0; i < touchStart.Length; i++)
            {
                Color c = touchStart[i].color;
                c.a = 0;
                touchStart[i].color = c;
            }

            // The letter colour tweens are ended so they stop cycling during the fade.
            sTweenColor.EndTween();
            uTweenColor.EndTween();
            pTweenColor.EndTween();
            eTweenColor.EndTween();
            rTweenColor.EndTween();
            // The sun panel's clip range gets x and y of zero, while its z and w are kept.
            sunPanel.clipRange = new Vector4(0, 0, sunPanel.clipRange.z, sunPanel.clipRange.w);
            // Each frame subtracts Time.smoothDeltaTime from the alpha of every intro sprite and
            // of the sun, clamped at 0. The loop repeats while any of them is still above 0, so a
            // fully opaque sprite is gone after about a second. If ReturnToIntro clears
            // introAnimComplete, the fade ends early.
            while (continueFadeLoop && introAnimComplete)
			{
				continueFadeLoop = false;

                for (int i = 0; i < introSprites.Length; i++)
                {
                    Color c = introSprites[i].color;
                    c.a = Mathf.Clamp01(c.a - Time.smoothDeltaTime);

                    if (c.a > 0)
                    {
                        continueFadeLoop = true;
                    }

                    introSprites[i].color = c;
                }

				Color cSun = sunSprite.color;
				cSun.a = Mathf.Clamp01(cSun.a - Time.smoothDeltaTime);

				if (cSun.a > 0)
				{
					continueFadeLoop = true;
				}

				sunSprite.color = cSun;

				yield return 0;
			}
		}
		else
		{
            // Skip path. Each tween is played and then has EndTween called on it in the same
            // frame. The same effects as IntroAnimComplete follow, and the flag is set, so the
            // next call takes the fade branch.
            WhackWithGuy();

            whiteFlash.Reset();
            whiteFlash.Play(true);

            for (int i = 0; i < touchStart.Length; i++)
            {
                Color c = touchStart[i].color;
                c.a = 1;
                touchStart[i].color = c;
            }

            wavesTween.Play(true);
            sunTween.Play(true);
            survivorTween.Play(true);
            survivorColorTween.Play(true);
            sTweenColor.Play(true);
            sTweenScale.Play(true);
            uTweenColor.Play(true);
            uTweenScale.Play(true);
            pTweenColor.Play(true);
            pTweenScale.Play(true);
            eTweenColor.Play(true);
            eTweenScale.Play(true);
            rTweenColor.Play(true);
            rTweenScale.Play(true);

            wavesTween.EndTween();
            sunTween.EndTween();
            survivorTween.EndTween();
            survivorColorTween.EndTween();
            sTweenColor.EndTween();
            sTweenScale.EndTween();
            uTweenColor.EndTween();
            uTweenScale.EndTween();
            pTweenColor.EndTween();
            pTweenScale.EndTween();
            eTweenColor.EndTween();
            eTweenScale.EndTween();
            rTweenColor.EndTween();
            rTweenScale.EndTween();

            StartCoroutine(IntroLoop());
			// Setting the flag here also makes any later IntroAnimComplete call skip its effects,
			// so they are not repeated.
			introAnimComplete = true;
			boatFE.EnableSnoring();
		}
	}

	/// <summary>
	/// Used when a scene load opens a panel directly. It disables every intro tween, marks the
	/// intro complete and runs LeaveIntro, which therefore takes the fade-out branch.
	/// </summary>
	public void StopIntro()
	{
        wavesTween.enabled = false;
        sunTween.enabled = false;
        survivorTween.enabled = false;
        survivorColorTween.enabled = false;
        sTweenColor.enabled = false;
        sTweenScale.enabled = false;
        uTweenColor.enabled = false;
        uTweenScale.enabled = false;
        pTweenColor.enabled = false;
        pTweenScale.enabled = false;
        eTweenColor.enabled = false;
        eTweenScale.enabled = false;
        rTweenColor.enabled = false;
        rTweenScale.enabled = false;
		introAnimComplete = true;
		LeaveIntro();
	}
	
	/// <summary>
	/// Blinks the touch-to-start labels on a 9-second cycle timed with Time.smoothDeltaTime:
	/// visible from 0 to 4 s, hidden from 4 to 4.5 s, visible from 4.5 to 8.5 s and hidden after
	/// 8.5 s. At 9 s the timer resets and the five letter colour tweens replay from the start. The
	/// loop exits once runIdleTimer becomes true.
	/// </summary>
	public IEnumerator IntroLoop()
	{
		float loopTimer = 0.0f;

		while (!runIdleTimer)
		{
			loopTimer += Time.smoothDeltaTime;

			if ((loopTimer >= 4.0f && loopTimer <= 4.5f)
				|| loopTimer > 8.5f)
			{
				for (int i = 0; i < touchStart.Length; i++)
				{
					Color c = touchStart[i].color;
					c.a = 0;
					touchStart[i].color = c;
				}
			}
			else
			{
				for (int i = 0; i < touchStart.Length; i++)
				{
					Color c = touchStart[i].color;
					c.a = 1;
					touchStart[i].color = c;
				}
			}

			// Reset followed by Play restarts each letter tween from its beginning, so the letters
			// pulse once per cycle.
			if (loopTimer >= 9.0f)
			{
				loopTimer = 0.0f;

				sTweenColor.Reset();
				uTweenColor.Reset();
				pTweenColor.Reset();
				eTweenColor.Reset();
				rTweenColor.Reset();

				sTweenColor.Play(true);
				uTweenColor.Play(true);
				pTweenColor.Play(true);
				eTweenColor.Play(true);
				rTweenColor.Play(true);
			}

			yield return null;
		}

	}

	// Once entered into main, restart the idle timer
	public IEnumerator ReturnToIntroTimer()
	{
		// The loop ends when returnToIdleDuration (15 s) passes with no input, or when LeaveMain
		// clears runIdleTimer.
		enterMainTime = Time.time;
		runIdleTimer = true;
		while (runIdleTimer && enterMainTime + returnToIdleDuration > Time.time)
		{
			// On iPhone and Android only touches count; on any other platform Input.anyKey resets
			// the timer.
			if (Application.platform == RuntimePlatform.IPhonePlayer
				|| Application.platform == RuntimePlatform.Android)
			{
				if (Input.touchCount > 0)
				{
					enterMainTime = Time.time;
				}
			}
			else
			{
				if (Input.anyKey)
				{
					enterMainTime = Time.time;
				}
			}

			yield return 0;
		}

		// Only a timeout leads back to the intro; a LeaveMain call clears the flag and skips this.
		if (runIdleTimer)
		{
			StartCoroutine(ReturnToIntro());	
		}
	}

	#endregion


	#region Main

	public void EnterMain()
	{
		StartCoroutine(EnterMainHelper());
	}
	
	private IEnumerator EnterMainHelper()
	{
		// Ignored until the intro has finished or been skipped, so calls during the animation
		// cannot open the main menu.
		if (!introAnimComplete) yield break;
		
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.MAIN_MENU;
		showRemoveAds = true;

		// The letterbox and the coin total are hidden on the main menu; other panels show them
		// again themselves.
		letterboxTop.Hide();
		letterboxBottom.Hide();
		commonCoinTotal.Hide();
		commonLabelTotal.Hide();

		playButton.Show();
		shopButton.Show();
		treasuresButton.Show();
		highscoresButton.Show();
		howtoplayButton.Show();
		optionsButton.Show();

		// Starts the idle countdown. Setting runIdleTimer inside it also ends IntroLoop.
		StartCoroutine(ReturnToIntroTimer());

		// Players who have not removed ads, and are not under unlockAll, see the remove-ads button
		// after half a second. It appears only if showRemoveAds is still set, meaning LeaveMain
		// has not run during the wait; HideAdsManuallyHelper is called with false just before.
		if (!saveLoadManager.gameData.removeAds && !SaveLoadManager.unlockAll)
		{
			yield return new WaitForSeconds(0.5f);
			if (showRemoveAds)
			{
				PurchaseHandler.HideAdsManuallyHelper(false);
				removeAdsButton.Show();
			}
		}
	}

	/// <summary>
	/// Clearing showRemoveAds cancels a pending remove-ads reveal. Clearing runIdleTimer stops
	/// ReturnToIntroTimer without sending the game back to the intro.
	/// </summary>
	public void LeaveMain()
	{
		showRemoveAds = false;

		runIdleTimer = false;

		optionsButton.Hide();
		howtoplayButton.Hide();
		highscoresButton.Hide();
		treasuresButton.Hide();
		shopButton.Hide();
		playButton.Hide();
		removeAdsButton.Hide();
	}

	#endregion

	
	#region HighScores

	public void EnterHighScores()
	{
		StartCoroutine(EnterHighScoresHelper());
	}
	
	/// <summary>
	/// Shows no widgets. After enterDelay it only performs a Heyzap check-in, and only on Android
	/// or iPhone.
	/// </summary>
	public IEnumerator EnterHighScoresHelper()
	{
		yield return new WaitForSeconds(enterDelay);

		if (Application.platform == RuntimePlatform.Android
			|| Application.platform == RuntimePlatform.IPhonePlayer)
		{
			HeyzapLib.checkin();
		}
	}

	#endregion


	#region Options

	public void EnterOptions()
	{
		StartCoroutine(EnterOptionsHelper());
	}
	
	public IEnumerator EnterOptionsHelper()
	{
		// The state changes before the delay, so Update's Escape check stops quitting the app as
		// soon as options is requested.
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.OPTIONS;
		yield return new WaitForSeconds(enterDelay);

		oTitle.Show();
		letterboxTop.Show();
		letterboxBottom.Show();
		oMusicSlider.Show();
		oSfxSlider.Show();
		oVibeToggle.Show();
		oLButtonsToggle.Show();
		oPurchases.Show();
		oBackButton.Show();
	}

	/// <summary>
	/// Hides the options widgets and the shared letterbox, in roughly the reverse order of
	/// EnterOptionsHelper. The restore confirmation label is hidden only by
	/// ConfirmRestorePurchases.
	/// </summary>
	public void LeaveOptions()
	{
		oBackButton.Hide();
		oLButtonsToggle.Hide();
		oVibeToggle.Hide();
		oSfxSlider.Hide();
		oMusicSlider.Hide();
		oPurchases.Hide();
		letterboxBottom.Hide();
		letterboxTop.Hide();
		oTitle.Hide();
	}

	#endregion


	#region Treasures

	public void EnterTreasures()
	{
		StartCoroutine(EnterTreasuresHelper());
	}
	
	public IEnumerator EnterTreasuresHelper()
	{
		// Set before the wait, like the shop screens, so Escape does not quit during the delay.
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.COLLECTIONS;
		yield return new WaitForSeconds(enterDelay);

		// On a visit before the player's first sale, the sell tutorial starts before the screen
		// fills in.
		if (!SaveLoadManager.instance.gameData.hasSoldTreasure)
		{
			GameObject.Find("UITutorial").GetComponent<FETutorial>().TutorialSellWelcome();
		}

		// SetFirstSticky runs before any widget is shown; ShowActive runs after the grid cells.
		tStickyIconManager.SetFirstSticky();

		letterboxTop.Show();
		letterboxBottom.Show();
		commonCoinTotal.Show();
		commonLabelTotal.Show();

		tTitle.Show();
		tBackButton.Show();
		tSell.Show();
		tLargeSticky.Show();
		tLabelQuantity.Show();
		tLabelFlavour.Show();
		
		for (int i = 0; i < tStickyGrid.Length; i++)
		{
			tStickyGrid[i].Show();
		}

		tStickyIconManager.ShowActive();
	}

	public void LeaveTreasures()
	{
		letterboxTop.Hide();
		letterboxBottom.Hide();
		commonCoinTotal.Hide();
		commonLabelTotal.Hide();

		tTitle.Hide();
		tBackButton.Hide();
		tSell.Hide();
		tLargeSticky.Hide();
		tLabelQuantity.Hide();
		tLabelFlavour.Hide();

		for (int i = 0; i < tStickyGrid.Length; i++)
		{
			tStickyGrid[i].Hide();
		}

		tStickyIconManager.HideActive();
	}

	#endregion


	#region Sell

	public void EnterSell()
	{
		StartCoroutine(EnterSellHelper());
	}
	
	/// <summary>
	/// Reuses the shared coin widgets. The large sticky is shown through the icon manager's
	/// ShowClone, which pairs with HideClone in LeaveSell.
	/// </summary>
	public IEnumerator EnterSellHelper()
	{
		yield return new WaitForSeconds(enterDelay);

		sTitle.Show();
		letterboxTop.Show();
		letterboxBottom.Show();
		sBackButton.Show();
		commonCoinTotal.Show();
		commonLabelTotal.Show();
		sCoinValue.Show();
		sLabelValue.Show();
		sLeftButton.Show();
		sRightButton.Show();
		sLabelSellQuantity.Show();
		sSellButton.Show();
		sLargeSticky.Show();
		sLabelQuantity.Show();

		tStickyIconManager.ShowClone();
	}

	/// <summary>
	/// Leaves letterboxTop and letterboxBottom shown, unlike LeaveTreasures, which hides them.
	/// </summary>
	public void LeaveSell()
	{
		sTitle.Hide();
		sBackButton.Hide();
		commonCoinTotal.Hide();
		commonLabelTotal.Hide();
		sCoinValue.Hide();
		sLabelValue.Hide();
		sLeftButton.Hide();
		sRightButton.Hide();
		sLabelSellQuantity.Hide();
		sSellButton.Hide();
		sLargeSticky.Hide();
		sLabelQuantity.Hide();

		tStickyIconManager.HideClone();
	}

	#endregion


	#region ShopReload

	public void EnterShopReload()
	{
		EnterShopReload(true);
	}

	public void EnterShopReload(bool checkTutorial)
	{
		StartCoroutine(EnterShopReloadHelper(checkTutorial));
	}

	/// <summary>
	/// With checkTutorial set and supers not yet seen, the supers tutorial opens first. The shared
	/// laser inventory label is refreshed from the saved ammo count on every entry.
	/// </summary>
	public IEnumerator EnterShopReloadHelper(bool checkTutorial)
	{
		yield return new WaitForSeconds(enterDelay);

		if (checkTutorial && !saveLoadManager.gameData.hasSeenSupers)
		{
			GameObject.Find("UITutorial").GetComponent<FETutorial>().TutorialSupersBeforeWeReload();
		}

		rTitle.Show();
		letterboxTop.Show();
		letterboxBottom.Show();
		rBackButton.Show();
		commonCoinTotal.Show();
		commonLabelTotal.Show();
		rLaser.Show();
		rLaserCost.Show();
		rLaserBuy.Show();
		cLaserInventory.SetLabelText((int)saveLoadManager.gameData.ammoLaser);
		cLaserInventory.Show();
	}

	public void LeaveShopReload()
	{
		rTitle.Hide();
		rBackButton.Hide();
		commonCoinTotal.Hide();
		commonLabelTotal.Hide();
		rLaser.Hide();
		rLaserCost.Hide();
		rLaserBuy.Hide();
		cLaserInventory.Hide();
	}

	#endregion


	#region SelectSupers

	public void EnterSupers()
	{
		StartCoroutine(EnterSupersHelper());
	}
	
	public IEnumerator EnterSupersHelper()
	{
		// Marked as a shop state at once, which also stops Escape from quitting during the delay.
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.SHOP;
		yield return new WaitForSeconds(enterDelay);

		ssmTitle.Show();
		letterboxTop.Show();
		letterboxBottom.Show();
		ssmBackButton.Show();
		ssmShop.Show();

		// Without the super laser, a locked laser and a continue button appear. With it, the
		// selectable laser and the current ammo count appear.
		if (!SaveLoadManager.instance.gameData.superLaser)
		{
			ssmContinue.Show();
			ssmLaserLocked.Show();
		}
		else
		{
			ssmLaser.Show();
			cLaserInventory.SetLabelText((int)saveLoadManager.gameData.ammoLaser);
			cLaserInventory.Show();
		}
	}

	public void LeaveSupers()
	{
		ssmTitle.Hide();
		ssmBackButton.Hide();
		ssmShop.Hide();
		ssmContinue.Hide();
		ssmLaser.Hide();
		ssmLaserLocked.Hide();
		cLaserInventory.Hide();
	}

	/// <summary>
	/// The shop button leads to reloading ammo when the laser is owned and to buying the laser
	/// otherwise; the reload screen's tutorial check stays on.
	/// </summary>
	public void EnterShopFromSupers()
	{
		LeaveSupers();
		
		if (SaveLoadManager.instance.gameData.superLaser)
		{
			EnterShopReload(true);
		}
		else
		{
			EnterShopSupers();
		}
	}

	#endregion


	#region ShopPremium

	public void EnterShopPremium()
	{
		StartCoroutine(EnterShopPremiumHelper());
	}
	
	public IEnumerator EnterShopPremiumHelper()
	{
		// Shows the list view of all six premium items; choosing one leads to a ShowDetails
		// method.
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.SHOP;
		yield return new WaitForSeconds(enterDelay);

		letterboxTop.Show();
		letterboxBottom.Show();
		commonCoinTotal.Show();
		commonLabelTotal.Show();
		
		shopTitle.Show();
		shopBackButton.Show();
		
		shopAutoReload.Show();
		shopCoinMultiplier.Show();
		shopKingSevenSeas.Show();
		shopMaximumJohnny.Show();
		shopMaximumSupers.Show();
		shopUpgradePack.Show();
	}

	public void EnterShopPremiumRemoveAds()
	{
		StartCoroutine(EnterShopPremiumRemoveAdsHelper());
	}
	
	/// <summary>
	/// Shows only the upgrade pack and opens its details directly. ShowDetailsUpgradePack's own
	/// coroutine hides the pack, then its own Show brings it back.
	/// </summary>
	public IEnumerator EnterShopPremiumRemoveAdsHelper()
	{
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.SHOP;
		yield return new WaitForSeconds(enterDelay);

		letterboxTop.Show();
		letterboxBottom.Show();
		commonCoinTotal.Show();
		commonLabelTotal.Show();
		
		shopTitle.Show();
		shopBackButton.Show();
		
		shopUpgradePack.Show();

		ShowDetailsUpgradePack();
	}

	/// <summary>
	/// Hides the list view only. The details view has its own HidePremiumDetails, and the shared
	/// letterbox and coin widgets stay shown.
	/// </summary>
	public void LeaveShopPremium()
	{
		shopTitle.Hide();
		shopBackButton.Hide();
		shopAutoReload.Hide();
		shopCoinMultiplier.Hide();
		shopKingSevenSeas.Hide();
		shopMaximumJohnny.Hide();
		shopMaximumSupers.Hide();
		shopUpgradePack.Hide();
	}

	public void ShowPremiumDetails()
	{
		StartCoroutine(ShowPremiumDetailsHelper());
	}
	
	/// <summary>
	/// Everything before the first yield runs inside StartCoroutine, so the item list is hidden and
	/// the slide tweens start before the calling ShowDetails method shows its own item again. After
	/// enterDelay, the shared details widgets appear along with the description chosen by
	/// purchaseID.
	/// </summary>
	public IEnumerator ShowPremiumDetailsHelper()
	{
		shopBackButton.Hide();
		
		shopAutoReload.Hide();
		shopCoinMultiplier.Hide();
		shopKingSevenSeas.Hide();
		shopMaximumJohnny.Hide();
		shopMaximumSupers.Hide();
		shopUpgradePack.Hide();

		autoReloadTween.Play(true);
		coinMultiplierTween.Play(true);
		kingSevenSeasTween.Play(true);
		maximumJohnnyTween.Play(true);
		maximumSupersTween.Play(true);
		
		yield return new WaitForSeconds(enterDelay);

		shopBackButtonDetails.Show();
		shopAlicia.Show();
		shopSpeechBubble.Show();
		shopYesButton.Show();
		shopDescWhatDoYouThink.Show();

		// Exactly one description is shown; HidePremiumDetailsHelper hides all of them, so
		// switching items cannot leave two on screen.
		switch (purchaseID)
		{
			case PURCHASE_ID.AUTO_RELOAD:
				shopDescAutoReload.Show();
				break;
			case PURCHASE_ID.COIN_MULTIPLIER:
				shopDescCoinMultiplier.Show();
				break;
			case PURCHASE_ID.KING_SEVEN_SEAS:
				shopDescKingSevenSeas.Show();
				break;
			case PURCHASE_ID.MAXIMUM_JOHNNY:
				shopDescMaximumJohnny.Show();
				break;
			case PURCHASE_ID.MAXIMUM_SUPERS:
				shopDescMaximumSupers.Show();
				break;
			case PURCHASE_ID.UPGRADE_PACK:
				shopDescUpgradePack.Show();
				break;
		}
	}

	public void HidePremiumDetails()
	{
		StartCoroutine(HidePremiumDetailsHelper());
	}
	
	/// <summary>
	/// Mirror of ShowPremiumDetailsHelper: the details vanish at once, and after enterDelay the
	/// list comes back and the five slide tweens play in reverse.
	/// </summary>
	public IEnumerator HidePremiumDetailsHelper()
	{
		shopBackButtonDetails.Hide();
		shopAlicia.Hide();
		shopSpeechBubble.Hide();
		shopYesButton.Hide();
		shopDescAutoReload.Hide();
		shopDescCoinMultiplier.Hide();
		shopDescKingSevenSeas.Hide();
		shopDescMaximumJohnny.Hide();
		shopDescMaximumSupers.Hide();
		shopDescUpgradePack.Hide();
		shopDescWhatDoYouThink.Hide();

		yield return new WaitForSeconds(enterDelay);

		shopBackButton.Show();
		shopAutoReload.Show();
		shopCoinMultiplier.Show();
		shopKingSevenSeas.Show();
		shopMaximumJohnny.Show();
		shopMaximumSupers.Show();
		shopUpgradePack.Show();

		// Play(false) runs each slide tween backwards, returning the items to the positions they
		// had before the details opened.
		autoReloadTween.Play(false);
		coinMultiplierTween.Play(false);
		kingSevenSeasTween.Play(false);
		maximumJohnnyTween.Play(false);
		maximumSupersTween.Play(false);
	}

	// The One where you show only one of the Premiums up
	
	public void ShowDetailsAutoReload()
	{
		// The six ShowDetails methods share this pattern: store the ID, open the details view,
		// then show the chosen item. The Show must follow ShowPremiumDetails, because that
		// coroutine hides every item before returning.
		purchaseID = PURCHASE_ID.AUTO_RELOAD;
		ShowPremiumDetails();
		shopAutoReload.Show();
	}
	
	public void ShowDetailsCoinMultiplier()
	{
		purchaseID = PURCHASE_ID.COIN_MULTIPLIER;
		ShowPremiumDetails();
		shopCoinMultiplier.Show();
	}
	
	public void ShowDetailsKingSevenSeas()
	{
		purchaseID = PURCHASE_ID.KING_SEVEN_SEAS;
		ShowPremiumDetails();
		shopKingSevenSeas.Show();
	}
	
	public void ShowDetailsMaximumJohnny()
	{
		purchaseID = PURCHASE_ID.MAXIMUM_JOHNNY;
		ShowPremiumDetails();
		shopMaximumJohnny.Show();
	}
	
	public void ShowDetailsMaximumSupers()
	{
		purchaseID = PURCHASE_ID.MAXIMUM_SUPERS;
		ShowPremiumDetails();
		shopMaximumSupers.Show();
	}
	
	public void ShowDetailsUpgradePack()
	{
		purchaseID = PURCHASE_ID.UPGRADE_PACK;
		ShowPremiumDetails();
		shopUpgradePack.Show();
	}

	#endregion


	#region ShopJohnny

	public void EnterShopJohnny()
	{
		StartCoroutine(EnterShopJohnnyHelper());
	}
	
	public IEnumerator EnterShopJohnnyHelper()
	{
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.SHOP;
		yield return new WaitForSeconds(enterDelay);

		// The hearts tutorial opens first for players who have never upgraded their hearts.
		if (!saveLoadManager.gameData.hasUpgradedHearts)
		{
			GameObject.Find("UITutorial").GetComponent<FETutorial>().TutorialHeartsGoAhead();
		}

		letterboxTop.Show();
		letterboxBottom.Show();
		commonCoinTotal.Show();
		commonLabelTotal.Show();

		sjTitle.Show();
		sjBack.Show();
		sjHealth.Show();
		sjHealthUpgrade.Show();
		sjAmmoCase.Show();
		sjAmmoCaseUpgrade.Show();
		sjInfo.Show();

		GameDataVO gameData = saveLoadManager.gameData;
		// The cost and buy button appear only while maxHearts is below the table length, 7 by
		// default; at or above it, the MAX marker replaces them. The label uses maxHearts - 1 as
		// the index, so maxHearts 2 shows 10.
		if (gameData.maxHearts < costUpgradeHearts.Length)
		{
			sjHealthCost.SetLabelText((gameData.maxHearts < costUpgradeHearts.Length) ? costUpgradeHearts[gameData.maxHearts - 1].ToString() : "MAX");
			sjHealthCost.Show();
			sjHealthBuy.Show();
		}
		else
		{
			sjHealthMax.Show();
		}

		// The ammo level indexes its table directly: ammoLevel 1 shows 10 and ammoLevel 6 shows
		// 3000.
		if (gameData.ammoLevel < costUpgradeAmmoBox.Length)
		{
			sjAmmoCaseCost.SetLabelText((gameData.ammoLevel >= costUpgradeAmmoBox.Length) ? "MAX" : costUpgradeAmmoBox[gameData.ammoLevel].ToString());
			sjAmmoCaseCost.Show();
			sjAmmoCaseBuy.Show();
		}
		else
		{
			sjAmmoCaseMax.Show();
		}
	}

	public void LeaveShopJohnny()
	{
		sjTitle.Hide();
		sjBack.Hide();
		sjHealth.Hide();
		sjHealthUpgrade.Hide();
		sjHealthCost.Hide();
		sjHealthBuy.Hide();
		sjHealthMax.Hide();
		sjAmmoCase.Hide();
		sjAmmoCaseUpgrade.Hide();
		sjAmmoCaseCost.Hide();
		sjAmmoCaseBuy.Hide();
		sjAmmoCaseMax.Hide();
		sjInfo.Hide();
	}
	
	#endregion

	
	#region ShopSupers

	public void EnterShopSupers()
	{
		StartCoroutine(EnterShopSupersHelper());
	}
	
	public IEnumerator EnterShopSupersHelper()
	{
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.SHOP;
		yield return new WaitForSeconds(enterDelay);

		// The supers tutorial is shared with the reload screen's check; both test hasSeenSupers.
		if (!saveLoadManager.gameData.hasSeenSupers)
		{
			GameObject.Find("UITutorial").GetComponent<FETutorial>().TutorialSupersCheckItOut();
		}

		letterboxTop.Show();
		letterboxBottom.Show();
		commonCoinTotal.Show();
		commonLabelTotal.Show();

		ssTitle.Show();
		ssBackButton.Show();
		ssLaser.Show();

		// An owned laser shows the bought marker; otherwise the buy button and its cost appear.
		if (saveLoadManager.gameData.superLaser)
		{
			ssLaserBought.Show();
		}
		else
		{
			ssLaserBuy.Show();
			ssLaserCost.Show();
		}

		ssInfo.Show();
	}

	public void LeaveShopSupers()
	{
		ssTitle.Hide();
		ssBackButton.Hide();
		ssLaser.Hide();
		ssLaserCost.Hide();
		ssLaserBuy.Hide();
		ssLaserBought.Hide();
		ssInfo.Hide();
	}

	#endregion


	#region ShopCoins

	public void EnterShopCoins()
	{
		StartCoroutine(EnterShopCoinsHelper());
	}
	
	/// <summary>
	/// All four coin packs are shown every time; their labels were filled once in Start.
	/// </summary>
	public IEnumerator EnterShopCoinsHelper()
	{
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.SHOP;
		yield return new WaitForSeconds(enterDelay);

		letterboxTop.Show();
		letterboxBottom.Show();
		commonCoinTotal.Show();
		commonLabelTotal.Show();

		coinsTitle.Show();
		coinsBackButton.Show();
		coinsHandful.Show();
		coinsHandfulCost.Show();
		coinsHandfulBuy.Show();
		coinsBucket.Show();
		coinsBucketCost.Show();
		coinsBucketBuy.Show();
		coinsChest.Show();
		coinsChestCost.Show();
		coinsChestBuy.Show();
		coinsBoatload.Show();
		coinsBoatloadCost.Show();
		coinsBoatloadBuy.Show();
		coinsInfo.Show();
	}

	public void LeaveShopCoins()
	{
		coinsTitle.Hide();
		coinsBackButton.Hide();
		coinsHandful.Hide();
		coinsHandfulCost.Hide();
		coinsHandfulBuy.Hide();
		coinsBucket.Hide();
		coinsBucketCost.Hide();
		coinsBucketBuy.Hide();
		coinsChest.Hide();
		coinsChestCost.Hide();
		coinsChestBuy.Hide();
		coinsBoatload.Hide();
		coinsBoatloadCost.Hide();
		coinsBoatloadBuy.Hide();
		coinsInfo.Hide();
	}

	#endregion


	#region ShopSelect

	public void EnterShopSelect()
	{
		StartCoroutine(EnterShopSelectHelper());
	}

	public IEnumerator EnterShopSelectHelper()
	{
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.SHOP;
		yield return new WaitForSeconds(enterDelay);

		// The shop tutorial opens only on a visit before hasEnteredShop is set.
		if (!saveLoadManager.gameData.hasEnteredShop)
		{
			GameObject.Find("UITutorial").GetComponent<FETutorial>().TutorialShopFoundIt();
		}

		letterboxTop.Show();
		letterboxBottom.Show();
		commonCoinTotal.Show();
		commonLabelTotal.Show();
		
		shopSelectTitle.Show();
		shopSelectBack.Show();
		shopSelectGetCoins.Show();
		shopSelectPremium.Show();
		shopSelectReload.Show();
		shopSelectSuperMoves.Show();
		shopSelectUpgradeJohnny.Show();
		shopSelectUpgradeSupers.Show();

		// Shop entry calls HideAdsManuallyHelper with true, the opposite of the false
		// EnterMainHelper passes before showing the remove-ads button.
		PurchaseHandler.HideAdsManuallyHelper(true);

		// Builds one comma-separated list of achievement IDs from the saved progress and unlocks
		// them in a single call. The list is rebuilt and sent again on each visit while the
		// conditions hold.
		string achievementIds = string.Empty;
		GameDataVO gameData = saveLoadManager.gameData;
		// Upgraded Johnny means ammoLevel above 2 or maxHearts above 3. Max Johnny, tested next,
		// means either level has reached its table length, 7 by default.
		if (gameData.ammoLevel > 2 || gameData.maxHearts > 3)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				achievementIds += achUpgradeJohnny.achievementID + ",";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievementIds += achUpgradeJohnny.achievementIDIos + ",";
			}
		}
		if (gameData.ammoLevel >= costUpgradeAmmoBox.Length
			|| gameData.maxHearts >= costUpgradeHearts.Length)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				achievementIds += achMaxJohnny.achievementID + ",";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievementIds += achMaxJohnny.achievementIDIos + ",";
			}
		}
		if (gameData.superLaser)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				achievementIds += achBuyLaser.achievementID + ",";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievementIds += achBuyLaser.achievementIDIos + ",";
			}
		}
		// Laser size and laser duration each count as upgraded above level 1 and as maxed at their
		// table length.
		if (gameData.laserSize >= costUpgradeLaserSize.Length)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				achievementIds += achMaxLaserSize.achievementID + ",";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievementIds += achMaxLaserSize.achievementIDIos + ",";
			}
		}
		if (gameData.laserSize > 1)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				achievementIds += achUpgradeLaserSize.achievementID + ",";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievementIds += achUpgradeLaserSize.achievementIDIos + ",";
			}
		}
		if (gameData.laserDuration >= costUpgradeLaserDuration.Length)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				achievementIds += achMaxLaserDuration.achievementID + ",";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievementIds += achMaxLaserDuration.achievementIDIos + ",";
			}
		}
		if (gameData.laserDuration > 1)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				achievementIds += achUpgradeLaserDuration.achievementID + ",";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievementIds += achUpgradeLaserDuration.achievementIDIos + ",";
			}
		}

		// On other platforms nothing is appended and no call is made. Otherwise the trailing comma
		// is cut off, so two IDs A and B sent as "A,B," become "A,B".
		if (achievementIds != string.Empty)
		{
			achievementIds = achievementIds.Substring(0, achievementIds.Length - 1);
			HeyzapLib.unlockAchievement(achievementIds);
        }
	}

	public void LeaveShopSelect()
	{
		shopSelectTitle.Hide();
		shopSelectBack.Hide();
		shopSelectGetCoins.Hide();
		shopSelectPremium.Hide();
		shopSelectReload.Hide();
		shopSelectSuperMoves.Hide();
		shopSelectUpgradeJohnny.Hide();
		shopSelectUpgradeSupers.Hide();
	}

	#endregion


	#region ShopUpgradeLaser

	public void EnterUpgradeLaser()
	{
		StartCoroutine(EnterUpgradeLaserHelper());
	}
	
	public IEnumerator EnterUpgradeLaserHelper()
	{
		gameStateManager.currentGameState = GameStateManager.GAME_STATE.SHOP;
		yield return new WaitForSeconds(enterDelay);

		// The upgrade tutorial opens only while hasSeenUpgrades is false.
		if (!saveLoadManager.gameData.hasSeenUpgrades)
		{
			GameObject.Find("UITutorial").GetComponent<FETutorial>().TutorialUpgradeUpgradeHere();
		}

		letterboxTop.Show();
		letterboxBottom.Show();
		commonCoinTotal.Show();
		commonLabelTotal.Show();

		sulTitle.Show();
		sulBack.Show();
		sulSize.Show();
		sulSizeUpgrade.Show();

		// Below the table length, the cost label shows the value set by Start or by the last
		// purchase; at the length, the MAX marker replaces cost and buy.
		if (saveLoadManager.gameData.laserSize < costUpgradeLaserSize.Length)
		{
			sulSizeCost.Show();
			sulSizeBuy.Show();
		}
		else
		{
			sulSizeMax.Show();
		}

		sulDuration.Show();
		sulDurationUpgrade.Show();

		if (saveLoadManager.gameData.laserDuration < costUpgradeLaserDuration.Length)
		{
			sulDurationCost.Show();
			sulDurationBuy.Show();
		}
		else
		{
			sulDurationMax.Show();
		}

		sulInfo.Show();
	}

	public void LeaveUpgradeLaser()
	{
		sulTitle.Hide();
		sulBack.Hide();
		sulSize.Hide();
		sulSizeUpgrade.Hide();
		sulSizeCost.Hide();
		sulSizeBuy.Hide();
		sulSizeMax.Hide();
		sulDuration.Hide();
		sulDurationUpgrade.Hide();
		sulDurationCost.Hide();
		sulDurationBuy.Hide();
		sulDurationMax.Hide();
		sulInfo.Hide();
	}

	#endregion


	#region About

	public void EnterAbout()
	{
		StartCoroutine(EnterAboutHelper());
	}
	
	public IEnumerator EnterAboutHelper()
	{
		// About does not change the game state and hides no shared widgets other than its own.
		yield return new WaitForSeconds(enterDelay);

		letterboxTop.Show();
		letterboxBottom.Show();

		aboutTitle.Show();
		aboutBack.Show();
		aboutGetGames.Show();
		aboutFanPage.Show();
		aboutVideo.Show();
		aboutTips.Show();
		aboutLike.Show();
		aboutPlus.Show();
	}

	public void LeaveAbout()
	{
		aboutTitle.Hide();
		aboutBack.Hide();
		aboutGetGames.Hide();
		aboutFanPage.Hide();
		aboutVideo.Hide();
		aboutTips.Hide();
		aboutLike.Hide();
		aboutPlus.Hide();
	}

	#endregion


	#region TipsAndTricks

	public void EnterTips()
	{
		StartCoroutine(EnterTipsHelper());
	}
	
	/// <summary>
	/// Always opens on the Johnny tip; NextTip cycles on from there.
	/// </summary>
	public IEnumerator EnterTipsHelper()
	{
		yield return new WaitForSeconds(enterDelay);

		letterboxTop.Show();
		letterboxBottom.Show();
		tipsCommon.Show();
		tipsCommonBack.Show();
		tipsCommonNext.Show();
		tipsJohnny.Show();
	}

	/// <summary>
	/// Cycles Johnny, then Carolina, then Mines, then Johnny again, by checking which tip is
	/// visible. If none is visible, only tipsCommon is shown.
	/// </summary>
	public void NextTip()
	{
		tipsCommon.Show();

		if (tipsJohnny.IsVisible)
		{
			tipsJohnny.Hide();
			tipsCarolina.Show();
		}
		else if (tipsCarolina.IsVisible)
		{
			tipsCarolina.Hide();
			tipsMines.Show();
		}
		else if (tipsMines.IsVisible)
		{
			tipsMines.Hide();
			tipsJohnny.Show();
		}
	}

	public void LeaveTips()
	{
		tipsJohnny.Hide();
		tipsCarolina.Hide();
		tipsMines.Hide();
		tipsCommonNext.Hide();
		tipsCommonBack.Hide();
		tipsCommon.Hide();
	}

	#endregion


	#region Options - Sliders + Checkboxes

	/// <summary>
	/// Returns without saving while Music.instance is missing. Otherwise the value becomes both the
	/// live maximum volume and the stored MusicVolume that Start reads next time.
	/// </summary>
	public void OnSliderChange_Music(float value)
	{
		if (music == null) return;

		music.SetMaxVolume(value);
		PlayerPrefs.SetFloat("MusicVolume", value);
	}

	/// <summary>
	/// Same as the music slider, for sound effects and the SfxVolume preference.
	/// </summary>
	public void OnSliderChange_Sfx(float value)
	{
		if (sfxManager == null) return;
		
		sfxManager.SetMaxVolume(value);
		PlayerPrefs.SetFloat("SfxVolume", value);
	}

	/// <summary>
	/// The switch sprite's pivot moves left when on and right when off. With no switch sprite
	/// assigned, the vibration flag is not changed either.
	/// </summary>
	public void OnCheck_Vibration(bool value)
	{
		if (oVibeSwitch == null)
		{
			return;
		}

		oVibeSwitch.pivot = (value) ? UIWidget.Pivot.Left : UIWidget.Pivot.Right;
		Vibration.isVibrateOn = value;
	}
	
	/// <summary>
	/// Also rescales the options icon and, when turned on, unlocks the big-buttons achievement on
	/// Android or iPhone.
	/// </summary>
	public void OnCheck_LargeButtons(bool value)
	{
		if (oLButtonsSwitch == null)
		{
			return;
		}

		oLButtonsSwitch.pivot = (value) ? UIWidget.Pivot.Left : UIWidget.Pivot.Right;
		LargeButtons.isLargeButtons = value;
		AdjustLargeButtonsScale();
		if (value)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				HeyzapLib.unlockAchievement(achBigButtons.achievementID);
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				HeyzapLib.unlockAchievement(achBigButtons.achievementIDIos);
			}
		}
	}

	/// <summary>
	/// Large mode doubles the icon: 109 units square instead of 54.5.
	/// </summary>
	public void AdjustLargeButtonsScale()
	{
		if (LargeButtons.isLargeButtons)
		{
			oLBIconTransform.localScale = new Vector3(109, 109, 1);
		}
		else
		{
			oLBIconTransform.localScale = new Vector3(54.5f, 54.5f, 1);
		}
	}

	#endregion


	#region Options - Purchases

	/// <summary>
	/// The bool from RefreshPurchases picks the confirmation text; the label stays up until
	/// ConfirmRestorePurchases hides it.
	/// </summary>
	public void RestorePurchases()
	{
		if (PurchaseHandler.instance.RefreshPurchases())
		{
			oConfirmPurchases.SetLabelText(RESTORE_TEXT_SUCCESSFUL);
		}
		else
		{
			oConfirmPurchases.SetLabelText(RESTORE_TEXT_UNSUCCESSFUL);
		}

		oConfirmPurchases.Show();
	}

	public void ConfirmRestorePurchases()
	{
		oConfirmPurchases.Hide();
	}

	#endregion


	#region Audio

	public void Chime()
	{
		sfxManager.PlaySfxChime();
	}

    /// <summary>
    /// Plays the hit sound only while the intro animation is still running, so it stays silent once
    /// the intro is skipped or finished.
    /// </summary>
    public void IntroWhack()
    {
        if (!introAnimComplete)
        {
            Whack();
        }
    }

	public void Whack()
    {
        sfxManager.PlayAttackHitNoGuy();
    }

    public void WhackWithGuy()
    {
        sfxManager.PlayAttackHitGuyIndependent();
    }

    public void CoinCollect()
	{
		sfxManager.PlayCoinCollect();
	}

	#endregion
	

	#region SceneLoads

	/// <summary>
	/// Only sets SceneLoadManager's requestedScene; no scene is loaded in this class.
	/// </summary>
	public void PlayWaves()
	{
		SceneLoadManager.instance.requestedScene = SceneLoadManager.SCENE.WAVES;
	}

	/// <summary>
	/// Does nothing unless the super laser is owned.
	/// </summary>
	public void SelectLaser()
	{
		if (saveLoadManager.gameData.superLaser)
		{
			PlayWaves();
		}
	}

	#endregion


	#region On Level Loaded

	/// <summary>
	/// Opens a panel directly instead of the intro. Each case stops the intro, which takes its fade
	/// branch, and sets a game state; an unknown name leaves the intro running. The Enter helpers
	/// called at the end set their own state before their first wait, so STORE is replaced at once
	/// by SHOP or COLLECTIONS.
	/// </summary>
	public void OnSceneLoaded(string targetPanel)
	{

		switch (targetPanel)
		{
			case STRING_STORE_PANEL:
				StopIntro();
				gameStateManager.currentGameState = GameStateManager.GAME_STATE.STORE;
				EnterShopSelect();
				break;

			case STRING_TUTORIALHEARTS_PANEL:
				StopIntro();
				// Tutorial cases set the mask to 0, so the UI camera receives no events until
				// EnableUI restores the UI layer. Each tutorial step starts before the panel's own
				// Enter call.
				uiCamera.eventReceiverMask = 0;
				gameStateManager.currentGameState = GameStateManager.GAME_STATE.STORE;
				GameObject.Find("UITutorial").GetComponent<FETutorial>().TutorialHeartsGoAhead();
				PurchaseHandler.HideAdsManuallyHelper(true);
				EnterShopJohnny();
				break;

			case STRING_TUTORIALSELL_PANEL:
				StopIntro();
				uiCamera.eventReceiverMask = 0;
				gameStateManager.currentGameState = GameStateManager.GAME_STATE.STORE;
				GameObject.Find("UITutorial").GetComponent<FETutorial>().TutorialSellWelcome();
				PurchaseHandler.HideAdsManuallyHelper(true);
				EnterTreasures();
				break;

			case STRING_TUTORIALSUPERS_PANEL:
				StopIntro();
				uiCamera.eventReceiverMask = 0;
				gameStateManager.currentGameState = GameStateManager.GAME_STATE.STORE;
				GameObject.Find("UITutorial").GetComponent<FETutorial>().TutorialSupersCheckItOut();
				PurchaseHandler.HideAdsManuallyHelper(true);
				EnterShopSupers();
				break;

			case STRING_TUTORIALUPGRADE_PANEL:
				StopIntro();
				uiCamera.eventReceiverMask = 0;
				gameStateManager.currentGameState = GameStateManager.GAME_STATE.STORE;
				GameObject.Find("UITutorial").GetComponent<FETutorial>().TutorialUpgradeUpgradeHere();
				PurchaseHandler.HideAdsManuallyHelper(true);
				EnterUpgradeLaser();
				break;

			case STRING_COLLECTIONS_PANEL:
				StopIntro();
				gameStateManager.currentGameState = GameStateManager.GAME_STATE.COLLECTIONS;
				EnterTreasures();
				break;
		}
	}

	#endregion


	#region Inputs

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape quits only from INTRO1 and MAIN_MENU; every other state ignores it.
			switch (gameStateManager.currentGameState)
			{
				case GameStateManager.GAME_STATE.INTRO1:
				case GameStateManager.GAME_STATE.MAIN_MENU:
					Application.Quit();
					break;
			}
		}

		// The coin label is rewritten every frame, so coin changes made anywhere show up without
		// an explicit refresh.
		UpdateCoinTotal();
	}
	
	#endregion


	#region Facebook PostLike

	/// <summary>
	/// Posts only when the session is valid; otherwise it starts a login and this call posts
	/// nothing.
	/// </summary>
	public void FacebookPostWall()
	{
		if (Facebook.IsSessionValid())
		{
			Facebook.PostToWall("Check out this awesome game!");
		}
		else
		{
			Facebook.LoginFacebook(true);
		}
	}

	#endregion


	#region Like Button

	/// <summary>
	/// Opens a store search on Android, the app store on iPhone and a web page on any other
	/// platform.
	/// </summary>
	public void GetGames()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("market://search?q=pub:Sample+Studio");
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL("itms-apps://itunes.com/apps/samplestudio/");
		}
		else
		{
			Application.OpenURL("http://www.samplestudio.example/games.html");
		}
	}

	public void FanPage()
	{
		Application.OpenURL("https://www.facebook.com/FAN_PAGE_ID");
	}

	public void Video()
	{
		Application.OpenURL("https://www.youtube.com/watch?v=VIDEO_ID");
	}

	/// <summary>
	/// Android opens the store app's listing directly; every other platform gets the web listing.
	/// </summary>
	public void GooglePlus()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("market://details?id=com.SampleStudio.SuperWavesSurvivor");
		}
		else
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.SampleStudio.SuperWavesSurvivor");
		}
    }

	#endregion


	#region Purchased

	/// <summary>
	/// Each premium and coin-pack button forwards one StoreKit item; no content is granted in this
	/// class. The upgrade pack maps to the COLUMBIAN_EMERALD item.
	/// </summary>
	public void BuyUpgrade()
	{
		StoreKit.PurchaseContent(StoreKit.STORE_ITEM.COLUMBIAN_EMERALD);
	}

	public void BuyDoubleCoin()
	{
		StoreKit.PurchaseContent(StoreKit.STORE_ITEM.DOUBLE_COIN_MULTIPLIER);
	}

	public void BuyAutoReload()
	{
		StoreKit.PurchaseContent(StoreKit.STORE_ITEM.AUTO_RELOAD);
	}

	public void BuyMaxJohnny()
	{
		StoreKit.PurchaseContent(StoreKit.STORE_ITEM.MAXIMUM_JOHNNY);
	}

	public void BuyMaxSupers()
	{
		StoreKit.PurchaseContent(StoreKit.STORE_ITEM.MAXIMUM_SUPERS);
	}

	public void BuyKingOfSevenSeas()
	{
		StoreKit.PurchaseContent(StoreKit.STORE_ITEM.KING_OF_SEVEN_SEAS);
	}

	public void BuyCoinPack1()
	{
		StoreKit.PurchaseContent(StoreKit.STORE_ITEM.COIN_PACK_1);
	}

	public void BuyCoinPack2()
	{
		StoreKit.PurchaseContent(StoreKit.STORE_ITEM.COIN_PACK_2);
	}

	public void BuyCoinPack3()
	{
		StoreKit.PurchaseContent(StoreKit.STORE_ITEM.COIN_PACK_3);
	}

	public void BuyCoinPack4()
	{
		StoreKit.PurchaseContent(StoreKit.STORE_ITEM.COIN_PACK_4);
	}

	#endregion


	#region Buy Content

	/// <summary>
	/// Needs at least costAmmoLaser coins: with 1200 coins a purchase leaves 700 and adds 3
	/// charges, while with fewer than 500 nothing happens. The data is saved at once, then both
	/// labels refresh and the ammo achievement is sent.
	/// </summary>
	public void BuyAmmo_Laser()
	{
		if (saveLoadManager.gameData.coins >= costAmmoLaser)
		{
			saveLoadManager.gameData.coins -= costAmmoLaser;
			saveLoadManager.gameData.ammoLaser += 3;
			saveLoadManager.SaveData(string.Empty);
			cLaserInventory.SetLabelText((int)saveLoadManager.gameData.ammoLaser);
			commonLabelTotal.SetLabelText((int)saveLoadManager.gameData.coins);
			if (Application.platform == RuntimePlatform.Android)
			{
				HeyzapLib.unlockAchievement(achBuyAmmo.achievementID);
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				HeyzapLib.unlockAchievement(achBuyAmmo.achievementIDIos);
			}
		}
	}
	
	/// <summary>
	/// Grants three charges at no coin cost and refreshes the inventory label.
	/// </summary>
	public void Tutorial_FreeAmmo()
	{
		saveLoadManager.gameData.ammoLaser += 3;
		cLaserInventory.SetLabelText((int)saveLoadManager.gameData.ammoLaser);
	}

	/// <summary>
	/// Checks that the level is below the table length before indexing, then charges the current
	/// level's price. Example: ammoLevel 2 with 1500 coins pays 1000, leaving 500 and level 3,
	/// whose price of 1500 becomes the new label.
	/// </summary>
	public void BuyUpgrade_AmmoBox()
	{
		GameDataVO gameData = saveLoadManager.gameData;
		if (gameData.ammoLevel < costUpgradeAmmoBox.Length && gameData.coins >= costUpgradeAmmoBox[gameData.ammoLevel])
		{
			gameData.coins -= costUpgradeAmmoBox[gameData.ammoLevel];
			// Mathf.Min keeps the level from passing the table length; reaching it (7) swaps cost
			// and buy for the MAX marker below.
			gameData.ammoLevel = Mathf.Min(gameData.ammoLevel + 1, costUpgradeAmmoBox.Length);
	        saveLoadManager.gameData = gameData;
			saveLoadManager.SaveData(string.Empty);
			commonLabelTotal.SetLabelText(gameData.coins.ToString());

			if (gameData.ammoLevel >= costUpgradeAmmoBox.Length)
			{
				sjAmmoCaseCost.Hide();
				sjAmmoCaseBuy.Hide();
				sjAmmoCaseMax.Show();
			}
			else
			{
				sjAmmoCaseCost.SetLabelText(costUpgradeAmmoBox[gameData.ammoLevel].ToString());
			}
		}
	}

	/// <summary>
	/// Recomputes the ammo cost label from the saved data, switching to the MAX marker at the table
	/// length.
	/// </summary>
	public void UpdateAmmoCaseCost()
	{
		if (saveLoadManager.gameData.ammoLevel < costUpgradeAmmoBox.Length)
		{
			sjAmmoCaseCost.SetLabelText(costUpgradeAmmoBox[saveLoadManager.gameData.ammoLevel].ToString());
		}
		else
		{
			sjAmmoCaseCost.Hide();
			sjAmmoCaseBuy.Hide();
			sjAmmoCaseMax.Show();
		}
	}

	/// <summary>
	/// The price is read at maxHearts - 1: maxHearts 3 pays 1000 and becomes 4, whose next label is
	/// 1500. Once maxHearts reaches the table length, 7 by default, the label is left alone and the
	/// cost and buy widgets are replaced by MAX.
	/// </summary>
	public void BuyUpgrade_Heart()
	{
		GameDataVO gameData = saveLoadManager.gameData;
		if (gameData.coins >= costUpgradeHearts[gameData.maxHearts - 1] && gameData.maxHearts < costUpgradeHearts.Length)
		{
			gameData.coins -= costUpgradeHearts[gameData.maxHearts - 1];
			gameData.maxHearts = Mathf.Min(gameData.maxHearts + 1, costUpgradeHearts.Length);
			saveLoadManager.gameData = gameData;
			saveLoadManager.SaveData(string.Empty);
			if (gameData.maxHearts < costUpgradeHearts.Length) 
            {
            	sjHealthCost.SetLabelText(costUpgradeHearts[gameData.maxHearts - 1].ToString());
			}
			commonLabelTotal.SetLabelText((int)gameData.coins);
			if (gameData.maxHearts >= costUpgradeHearts.Length)
			{
				sjHealthCost.Hide();
				sjHealthBuy.Hide();
				sjHealthMax.Show();
			}
		}
	}

	/// <summary>
	/// Same maxHearts - 1 lookup as BuyUpgrade_Heart, with a literal 7 as the MAX threshold.
	/// </summary>
	public void UpdateHeartCost()
	{
		if (saveLoadManager.gameData.maxHearts < 7)
		{
			sjHealthCost.SetLabelText(costUpgradeHearts[saveLoadManager.gameData.maxHearts - 1].ToString());
		}
		else
		{
			sjHealthCost.Hide();
			sjHealthBuy.Hide();
			sjHealthMax.Show();
		}
	}

	/// <summary>
	/// One-time purchase, refused if the laser is already owned or coins are under costSuperLaser
	/// (3500). It also changes the select screen's shop button text and replaces the buy button
	/// with the bought marker; the coin label is left to Update.
	/// </summary>
	public void BuySuper_Laser()
	{
		GameDataVO gameData = saveLoadManager.gameData;
		if (gameData.coins >= costSuperLaser && !gameData.superLaser)
		{
			gameData.coins -= costSuperLaser;
			gameData.superLaser = true;
			saveLoadManager.gameData = gameData;
			saveLoadManager.SaveData(string.Empty);
			ssmShop.SetLabelText("RELOAD YOUR SUPERS!");
			ssLaserBuy.Hide();
			ssLaserBought.Show();
        }
	}

	/// <summary>
	/// Same scheme as the ammo box: laserSize 1 with 1000 coins pays 600, leaving 400, and the
	/// label moves to 800.
	/// </summary>
	public void BuyUpgrade_LaserSize()
	{
		GameDataVO gameData = saveLoadManager.gameData;
		if (gameData.laserSize < costUpgradeLaserSize.Length && gameData.coins >= costUpgradeLaserSize[gameData.laserSize])
		{
			gameData.coins -= costUpgradeLaserSize[gameData.laserSize];
			gameData.laserSize = Mathf.Min(gameData.laserSize + 1, costUpgradeLaserSize.Length);
			saveLoadManager.gameData = gameData;
			saveLoadManager.SaveData(string.Empty);
			commonLabelTotal.SetLabelText(gameData.coins.ToString());

			if (gameData.laserSize >= costUpgradeLaserSize.Length)
			{
				sulSizeCost.Hide();
				sulSizeBuy.Hide();
				sulSizeMax.Show();
			}
			else
			{
				sulSizeCost.SetLabelText(costUpgradeLaserSize[gameData.laserSize].ToString());
			}
		}
	}

	/// <summary>
	/// Same scheme for laser duration, using its own cost table.
	/// </summary>
	public void BuyUpgrade_LaserDuration()
	{
		GameDataVO gameData = saveLoadManager.gameData;
		if (gameData.laserDuration < costUpgradeLaserDuration.Length && gameData.coins >= costUpgradeLaserDuration[gameData.laserDuration])
		{
			gameData.coins -= costUpgradeLaserDuration[gameData.laserDuration];
			gameData.laserDuration = Mathf.Min(gameData.laserDuration + 1, costUpgradeLaserDuration.Length);
			saveLoadManager.gameData = gameData;
			saveLoadManager.SaveData(string.Empty);
			commonLabelTotal.SetLabelText(gameData.coins.ToString());

            if (gameData.laserDuration >= costUpgradeLaserDuration.Length)
			{
				sulDurationCost.Hide();
				sulDurationBuy.Hide();
				sulDurationMax.Show();
			}
			else
			{
				sulDurationCost.SetLabelText(costUpgradeLaserDuration[gameData.laserDuration].ToString());
			}
		}
	}

	/// <summary>
	/// Buys whichever premium item the details view last showed, through the matching StoreKit
	/// call.
	/// </summary>
	public void BuyPremium()
	{
		switch (purchaseID)
		{
			case PURCHASE_ID.AUTO_RELOAD:
				BuyAutoReload();
				break;
			case PURCHASE_ID.COIN_MULTIPLIER:
				BuyDoubleCoin();
				break;
			case PURCHASE_ID.KING_SEVEN_SEAS:
				BuyKingOfSevenSeas();
				break;
			case PURCHASE_ID.MAXIMUM_JOHNNY:
				BuyMaxJohnny();
				break;
			case PURCHASE_ID.MAXIMUM_SUPERS:
				BuyMaxSupers();
				break;
			case PURCHASE_ID.UPGRADE_PACK:
				BuyUpgrade();
				break;
		}
	}

	/// <summary>
	/// Undoes the mask of 0 set by OnSceneLoaded's tutorial cases, so the UI camera receives events
	/// again, on the UI layer only.
	/// </summary>
	public void EnableUI()
	{
		uiCamera.eventReceiverMask = (1 << LayerMask.NameToLayer("UI"));
	}

	#endregion
}
