/*
 * Runs a click-driven mermaid tutorial that persists across scenes and sits over both the gameplay
 * and menu scenes. Each step method first calls Refresh to hide every overlay and clear the
 * continue button's target. It then names the next step in continueMessage.functionName and shows
 * a speech line, so each continue press advances a chain of methods one at a time. Arrow steps
 * instead reveal a helper arrow and leave the continue button with no target. Coroutine helpers
 * add one-second pauses, panel switches and a wait on the first greeting through the sayingHello
 * flag. Progress is kept as flags on saveLoadManager.gameData, and EndTutorial saves, re-enables
 * UI tagged "UI" and destroys the object once every tutorial is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Start keeps this object alive across scene loads, so one instance carries the tutorial from
/// gameplay into the main menu.
/// </summary>
public class FETutorial : MonoBehaviour
{
    /// <summary>
    /// Keys for the speech lines. GetTutorialTextFromEnum maps each one to its text, and a value
    /// without a case there would display as an empty string.
    /// </summary>
    public enum TUTORIAL_TEXT
    {
        HELLO_IMALICIA,
        HELLO_GETSTARTED,
        GAMEOVER_TO_HEARTS,
        GAMEOVER_TO_SELL,
        GAMEOVER_TO_SUPERS,
        GAMEOVER_TO_UPGRADE,
        SHOP_FOUNDIT,
        SHOP_LOOKAROUND,
        HEARTS_GOAHEAD,
        HEARTS_PLUSONE,
        HEARTS_SMALLCASE,
        HEARTS_ONEMORE,
        HEARTS_SEEYOUSOON,
        SELL_WELCOME,
        SELL_ACHIEVEMENTS,
        SELL_FORYOU,
        SELL_KEEPITUP,
        SUPERS_CHECKITOUT,
        SUPERS_LOCKEDUP,
        SUPERS_COMEBACK,
        SUPERS_EMPTYHANDED,
        SUPERS_TORELOAD,
        SUPERS_RELOAD,
        SUPERS_LASERROUNDS,
        SUPERS_NEXTTIME,
        SUPERS_BEFOREWERELOAD,
        SUPERS_STICKWITHME,
        UPGRADE_UPGRADEHERE,
        UPGRADE_LOVEIT,
        UPGRADE_ALLFORNOW,
        GAMEPLAY_CHEST,
        GAMEPLAY_CHESTHELLO,
    };

	public static bool ISLOADED = false;

    /// <summary>
    /// Found lazily by FadeGameEngine, because the engine object is looked up by name in the scene
    /// rather than held under this object.
    /// </summary>
    private GameEngine gameEngine;
    private SaveLoadManager saveLoadManager;
    private SfxManager sfxManager;

    /// <summary>
    /// Turned on by every Refresh and turned off only in Start and EndTutorial, so it stays active
    /// for the whole span of a tutorial sequence.
    /// </summary>
    private GameObject blocker;
	/// <summary>
	/// Its functionName holds the name of the next step method. Refresh blanks it, and each step
	/// sets it after Refresh so the next continue press advances the chain.
	/// </summary>
	private UIButtonMessage continueMessage;
    /// <summary>
    /// Pulses the continue icon. Arrow steps disable it, and ShowMermaidSpeech restarts it only
    /// when it finds it disabled.
    /// </summary>
    private TweenColor continueColorTween;
    private TweenPosition continuePosTween;
    private WavesUIBase continueButton;

    private WavesUIBase backgroundTint;
    private WavesUIBase alicia;
    private WavesUIBase speechBubble;
    private WavesUILabel speechText;

    /// <summary>
    /// Sits on the same object as helperArrowShop. Its functionName picks which Shop* method the
    /// arrow calls, and each GameOverTo* step that leads to the shop sets it.
    /// </summary>
    private UIButtonMessage helperArrowShopButton;
    private WavesUIBase helperArrowShop;
    private WavesUIBase helperArrowCollection;
    private WavesUIBase helperArrowHearts;
    private WavesUIBase helperArrowAmmoCase;
    private WavesUIBase helperArrowBanana;
    private WavesUIBase helperArrowSellOne;
    private WavesUIBase helperArrowSellTwo;
    private WavesUIBase helperArrowAmmo;

    /// <summary>
    /// Set while the first-greeting pair of lines is on screen. SayHelloHelper polls it every frame
    /// and SaidHello clears it.
    /// </summary>
    private bool sayingHello;

    // Use this for initialization
    void Start ()
    {
		// Tells TipsLoadScreen that the tutorial object now exists.
		TipsLoadScreen.IS_TUTORIAL_LOADED = true;
        // Keeps this object through scene changes, which the Shop* methods trigger by requesting
        // the main menu scene.
        DontDestroyOnLoad(this);

        Transform t = transform;

        sfxManager = SfxManager.instance;
        saveLoadManager = SaveLoadManager.instance;

        backgroundTint = t.FindChild("UICamera/Panel_Tutorial/Anchor_Center/Background").GetComponent<WavesUIBase>();
        alicia = t.FindChild("UICamera/Panel_Tutorial/Anchor_Bottom/Alicia").GetComponent<WavesUIBase>();
        speechBubble = t.FindChild("UICamera/Panel_Tutorial/Anchor_Center/SpeechBubble").GetComponent<WavesUIBase>();
        speechText = t.FindChild("UICamera/Panel_Tutorial/Anchor_Center/SpeechText").GetComponent<WavesUILabel>();

        blocker = t.FindChild("UICamera/Panel_Tutorial/Anchor_Center/Blocker").gameObject;

        continueButton = t.FindChild("UICamera/Panel_Tutorial/Anchor_Center/Button_Continue").GetComponent<WavesUIBase>();
        continueColorTween = continueButton.transform.Find("Icon").GetComponent<TweenColor>();
        continuePosTween = continueColorTween.gameObject.GetComponent<TweenPosition>();
		continueMessage = continueButton.GetComponent<UIButtonMessage>();
        // A second message component on the same button calls Chime on this object, so every
        // continue press plays the chime alongside whatever step continueMessage invokes.
        UIButtonMessage chimeMessage = continueButton.gameObject.AddComponent<UIButtonMessage>();
        chimeMessage.target = gameObject;
        chimeMessage.functionName = "Chime";
        // Starts inactive; the first Refresh turns it on.
        blocker.active = false;

        helperArrowShopButton = t.FindChild("UICamera/Panel_Tutorial/Anchor_BottomRight/HelperArrow_Shop").GetComponent<UIButtonMessage>();
        helperArrowShop = t.FindChild("UICamera/Panel_Tutorial/Anchor_BottomRight/HelperArrow_Shop").GetComponent<WavesUIBase>();
        helperArrowCollection = t.FindChild("UICamera/Panel_Tutorial/Anchor_Right/HelperArrow_Collection").GetComponent<WavesUIBase>();
        helperArrowHearts = t.FindChild("UICamera/Panel_Tutorial/Anchor_Right/HelperArrow_Heart").GetComponent<WavesUIBase>();
        helperArrowAmmoCase = t.FindChild("UICamera/Panel_Tutorial/Anchor_Right/HelperArrow_AmmoCase").GetComponent<WavesUIBase>();
        helperArrowBanana = t.FindChild("UICamera/Panel_Tutorial/Anchor_Center/HelperArrow_Banana").GetComponent<WavesUIBase>();
        helperArrowSellOne = t.FindChild("UICamera/Panel_Tutorial/Anchor_Left/HelperArrow_SellOne").GetComponent<WavesUIBase>();
        helperArrowSellTwo = t.FindChild("UICamera/Panel_Tutorial/Anchor_Center/HelperArrow_SellTwo").GetComponent<WavesUIBase>();
        helperArrowAmmo = t.FindChild("UICamera/Panel_Tutorial/Anchor_BottomRight/HelperArrow_Ammo").GetComponent<WavesUIBase>();

        // Make all panels within tutorial enabled initially
        UIPanel[] panels = gameObject.GetComponentsInChildren<UIPanel>();
        foreach (UIPanel panel in panels)
            panel.enabled = true;
    }

    /// <summary>
    /// Looks up the GameEngine by object name on first use and caches it, then fades it out. The
    /// Shop* methods call this before switching scenes.
    /// </summary>
    public void FadeGameEngine()
    {
        if (gameEngine == null)
        {
            GameObject go = GameObject.Find("GameEngine");
            if (go != null)
                gameEngine = go.GetComponent<GameEngine>();
        }
        gameEngine.FadeOut();
    }

    public void EnableBlocker()
    {
        blocker.active = true;
    }

    /// <summary>
    /// Cross-fades the label. When the text changes, it hides the label and yields one frame at a
    /// time until the alpha reaches 0, then swaps the text, so the old line never shows the new
    /// words. It shows the label again only if the bubble is still visible, so a Refresh that lands
    /// during the fade leaves the text hidden.
    /// </summary>
    public IEnumerator ShowSpeechText(string value)
    {
        // Equal text skips the fade, so repeating the same line does not flicker.
        if (value != speechText.GetLabelText())
        {
            speechText.Hide();
            while (speechText.GetLabelAlpha() > 0f)
                yield return 0;

            speechText.SetLabelText(value, false);
        }
        if (speechBubble.IsVisible)
            speechText.Show();
    }

    /// <summary>
    /// Resets the overlay to a blank state. It clears the continue target, keeps the blocker up,
    /// and hides the mermaid, bubble, text, tint and all eight helper arrows. Every step calls it
    /// first, because it would wipe anything set before it, such as functionName.
    /// </summary>
    public void Refresh()
    {
		continueMessage.functionName = string.Empty;
        blocker.active = true;
        continueButton.Hide();

        backgroundTint.Hide();
        alicia.Hide();
        speechBubble.Hide();
        speechText.Hide();

        helperArrowShop.Hide();
        helperArrowCollection.Hide();
        helperArrowHearts.Hide();
        helperArrowAmmoCase.Hide();
        helperArrowBanana.Hide();
        helperArrowSellOne.Hide();
        helperArrowSellTwo.Hide();
        helperArrowAmmo.Hide();
    }

    public void ShowMermaidSpeech(TUTORIAL_TEXT value)
    {
        ShowMermaidSpeech(value, true);
    }

    /// <summary>
    /// Shows the mermaid, bubble and text, starts the text cross-fade and brings up the continue
    /// button. Passing false for showBackground leaves the tint off, as TutorialSupersLaserRounds
    /// does.
    /// </summary>
    public void ShowMermaidSpeech(TUTORIAL_TEXT value, bool showBackground)
    {
        if (showBackground)
            backgroundTint.Show();
        alicia.Show();
        speechBubble.Show();
        speechText.Show();
        StartCoroutine(ShowSpeechText(GetTutorialTextFromEnum(value)));

        continueButton.Show();
        // Restarts the pulse from its first frame only when an arrow step has stopped it. A tween
        // that is already running is left alone, so consecutive lines don't restart it.
        if (continueColorTween.enabled == false)
        {
            continuePosTween.Reset();
            continueColorTween.Reset();
            continueColorTween.Sample(0, false);
            continueColorTween.tweenFactor = 0;
            continueColorTween.Play(true);
        }
    }

    // Hello from Alicia!
    public void SayHello()
    {
        StartCoroutine(SayHelloHelper());
    }

	/// <summary>
	/// Shows the two-line greeting once per save and waits until it finishes. It sets sayingHello
	/// first and starts HelloImAlicia only when gameData.hasSaidFirstHello is false; otherwise it
	/// clears the flag so the loop ends at once. Callers yield on it to put the greeting before
	/// their own line.
	/// </summary>
	public IEnumerator SayHelloHelper()
	{
        sayingHello = true;
		if (!saveLoadManager.gameData.hasSaidFirstHello)
            HelloImAlicia();
        else
            sayingHello = false;

        // Polled every frame until SaidHello clears it, which happens when the player continues
        // past HELLO_GETSTARTED.
        while (sayingHello)
            yield return 0;
	}
	
	public void HelloImAlicia()
	{
		Refresh();

        // Set again here so the flag holds even when HelloImAlicia is invoked without
        // SayHelloHelper.
        sayingHello = true;
		continueMessage.functionName = "HelloGetStarted";
		ShowMermaidSpeech(TUTORIAL_TEXT.HELLO_IMALICIA);
	}
	
	public void HelloGetStarted()
	{
		Refresh();

        sayingHello = true;
		continueMessage.functionName = "SaidHello";
		ShowMermaidSpeech(TUTORIAL_TEXT.HELLO_GETSTARTED);
	}

	public void SaidHello()
	{
        // Recording the greeting in gameData stops later calls to SayHelloHelper and
        // TutorialEncounterChestHello from showing it again.
        saveLoadManager.gameData.hasSaidFirstHello = true;
        sayingHello = false;
	}

    public void GameOverTutorial()
    {
		StartCoroutine(GameOverTutorialHelper());
    }

	/// <summary>
	/// After any first greeting, it picks the first unfinished menu tutorial in a fixed order:
	/// hearts, selling, supers, then upgrades. For example, with hasUpgradedHearts and
	/// hasSoldTreasure true but hasSeenSupers false, it runs GameOverToSupers. With all four done
	/// it goes straight to EndTutorial.
	/// </summary>
	public IEnumerator GameOverTutorialHelper()
	{
		yield return StartCoroutine(SayHelloHelper());

        GameDataVO gameData = saveLoadManager.gameData;
		if (!gameData.hasUpgradedHearts)
			GameOverToHearts();
		else if (!gameData.hasSoldTreasure)
			GameOverToSell ();
        else if (!gameData.hasSeenSupers)
            GameOverToSupers();
        else if (!gameData.hasSeenUpgrades)
			GameOverToUpgrade();
		else
			EndTutorial();
	}

	/// <summary>
	/// Continue reveals the shop arrow, and pointing helperArrowShopButton at ShopHearts makes that
	/// arrow open the hearts tutorial panel.
	/// </summary>
	public void GameOverToHearts()
	{
		Refresh();
		continueMessage.functionName = "TutorialShopArrow";
		helperArrowShopButton.functionName = "ShopHearts";
		ShowMermaidSpeech(TUTORIAL_TEXT.GAMEOVER_TO_HEARTS);
	}

	/// <summary>
	/// Leads to the collection arrow instead of the shop arrow, so helperArrowShopButton is left
	/// unchanged.
	/// </summary>
	public void GameOverToSell()
	{
		Refresh();
        continueMessage.functionName = "TutorialCollectionArrow";
        ShowMermaidSpeech(TUTORIAL_TEXT.GAMEOVER_TO_SELL);
	}

    public void GameOverToSupers()
    {
		Refresh();
        continueMessage.functionName = "TutorialShopArrow";
		helperArrowShopButton.functionName = "ShopSupers";
        ShowMermaidSpeech(TUTORIAL_TEXT.GAMEOVER_TO_SUPERS);
    }

	public void GameOverToUpgrade()
	{
		Refresh();
        continueMessage.functionName = "TutorialShopArrow";
		helperArrowShopButton.functionName = "ShopUpgrade";
		ShowMermaidSpeech(TUTORIAL_TEXT.GAMEOVER_TO_UPGRADE);
	}

	// Arrows to shop!
	public void ShopHearts()
	{
        Chime();
		helperArrowShop.Hide();
        FadeGameEngine();
        SceneLoadManager sceneLoadManager = SceneLoadManager.instance;
        sceneLoadManager.targetPanel = "TutorialHeartsPanel";
        sceneLoadManager.requestedScene = SceneLoadManager.SCENE.MAIN_MENU;
	}

	/// <summary>
	/// Makes the same scene switch as ShopHearts, but targets the sell panel and hides the
	/// collection arrow.
	/// </summary>
	public void ShopSell()
	{
        Chime();
		helperArrowCollection.Hide();
        FadeGameEngine();
        SceneLoadManager sceneLoadManager = SceneLoadManager.instance;
        sceneLoadManager.targetPanel = "TutorialSellPanel";
        sceneLoadManager.requestedScene = SceneLoadManager.SCENE.MAIN_MENU;
    }

	public void ShopSupers()
	{
        Chime();
		helperArrowShop.Hide();
        FadeGameEngine();
        SceneLoadManager sceneLoadManager = SceneLoadManager.instance;
        sceneLoadManager.targetPanel = "TutorialSupersPanel";
        sceneLoadManager.requestedScene = SceneLoadManager.SCENE.MAIN_MENU;
    }

	public void ShopUpgrade()
	{
        Chime();
		helperArrowShop.Hide();
        FadeGameEngine();
        SceneLoadManager sceneLoadManager = SceneLoadManager.instance;
        sceneLoadManager.targetPanel = "TutorialUpgradePanel";
        sceneLoadManager.requestedScene = SceneLoadManager.SCENE.MAIN_MENU;
    }

	/// <summary>
	/// Arrow step: Refresh leaves the continue button without a target and the pulse is stopped, so
	/// the shop arrow is the only cue shown.
	/// </summary>
	public void TutorialShopArrow()
	{
		Refresh();
		continueColorTween.enabled = false;
        helperArrowShop.Show();
	}

	/// <summary>
	/// Arrow step like TutorialShopArrow, but it reveals the collection arrow.
	/// </summary>
	public void TutorialCollectionArrow()
	{
		Refresh();
        continueColorTween.enabled = false;
		helperArrowCollection.Show();
	}

    // Found it!
    public void TutorialShopFoundIt()
    {
		StartCoroutine(TutorialShopFoundItHelper());
    }

	/// <summary>
	/// Waits one second on a blank overlay, runs the first greeting if it is still due, then shows
	/// SHOP_FOUNDIT. The second Refresh clears whatever the greeting left on screen.
	/// </summary>
	public IEnumerator TutorialShopFoundItHelper()
	{
		Refresh();
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(SayHelloHelper());

		Refresh();
		continueMessage.functionName = "TutorialShopLookAround";
		ShowMermaidSpeech(TUTORIAL_TEXT.SHOP_FOUNDIT);
	}

	public void TutorialShopLookAround()
	{
		Refresh();
		// Ending through EndTutorial_Shop records only hasEnteredShop; the other menu flags stay
		// unset.
		continueMessage.functionName = "EndTutorial_Shop";
		ShowMermaidSpeech(TUTORIAL_TEXT.SHOP_LOOKAROUND);
	}
	
	public void TutorialHeartsGoAhead()
	{
        StartCoroutine(TutorialHeartsGoAheadHelper());
	}

	/// <summary>
	/// Pauses one second on a cleared overlay before the first hearts line.
	/// </summary>
	public IEnumerator TutorialHeartsGoAheadHelper()
	{
		Refresh();
		yield return new WaitForSeconds(1.0f);
		continueMessage.functionName = "TutorialHeartsArrow";
		ShowMermaidSpeech(TUTORIAL_TEXT.HEARTS_GOAHEAD);
	}

	// TUTORIAL_TEXT.HEARTS_GOAHEAD
	public void TutorialHeartsArrow()
	{
		// Arrow step: it clears the continue target and stops the pulse, leaving only the hearts
		// arrow shown.
		Refresh();
		Chime();
        continueColorTween.enabled = false;
		helperArrowHearts.Show();
	}

    public void TutorialHeartsUpgrade()
    {
        StartCoroutine(TutorialHeartsUpgradeHelper());
    }

    // TUTORIAL_TEXT.HEARTS_PLUSONE
    public IEnumerator TutorialHeartsUpgradeHelper()
    {
		Refresh();
		Chime();
		saveLoadManager.gameData.maxHearts = Mathf.Max(3, saveLoadManager.gameData.maxHearts);
		GameObject.Find("UIMenu").GetComponent<FEMenu>().UpdateHeartCost();

		yield return new WaitForSeconds(1.0f);

		TutorialHeartsPlusOne();
    }

	// TUTORIAL_TEXT.HEARTS_PLUSONE
	public void TutorialHeartsPlusOne()
	{
		Refresh();
		continueMessage.functionName = "TutorialHeartsSmallCase";
		ShowMermaidSpeech(TUTORIAL_TEXT.HEARTS_PLUSONE);
	}

	// TUTORIAL_TEXT.HEARTS_SMALLCASE
	public void TutorialHeartsSmallCase()
	{
		Refresh();
		continueMessage.functionName = "TutorialAmmoCaseArrow";
		ShowMermaidSpeech(TUTORIAL_TEXT.HEARTS_SMALLCASE);
	}

	// TUTORIAL_TEXT.HEARTS_SMALLCASE
	public void TutorialAmmoCaseArrow()
	{
		Refresh();
		Chime();
        continueColorTween.enabled = false;
		helperArrowAmmoCase.Show();
	}

    public void TutorialAmmoCaseUpgrade()
    {
        StartCoroutine(TutorialAmmoCaseUpgradeHelper());
    }

    // TUTORIAL_TEXT.HEARTS_ONEMORE
    public IEnumerator TutorialAmmoCaseUpgradeHelper()
    {
		Refresh();
		Chime();
		saveLoadManager.gameData.ammoLevel = Mathf.Max(2, saveLoadManager.gameData.ammoLevel);
		GameObject.Find("UIMenu").GetComponent<FEMenu>().UpdateAmmoCaseCost();

		yield return new WaitForSeconds(1.0f);

		TutorialHeartsOneMore();
    }

	// TUTORIAL_TEXT.HEARTS_ONEMORE
	public void TutorialHeartsOneMore()
	{
		Refresh();
		continueMessage.functionName = "TutorialHeartsSeeYouSoon";
		ShowMermaidSpeech(TUTORIAL_TEXT.HEARTS_ONEMORE);
	}

	// TUTORIAL_TEXT.HEARTS_SEEYOUSOON
	public void TutorialHeartsSeeYouSoon()
	{
		Refresh();
		// Ending through EndTutorial_Hearts marks both hasUpgradedHearts and hasEnteredShop.
		continueMessage.functionName = "EndTutorial_Hearts";
		ShowMermaidSpeech(TUTORIAL_TEXT.HEARTS_SEEYOUSOON);
	}

	//=====================================
	// Treasures
	//=====================================

	public void TutorialSellWelcome()
	{
		StartCoroutine(TutorialSellWelcomeHelper());
	}
	
	/// <summary>
	/// Same pattern as TutorialShopFoundItHelper: a one-second blank pause and any due greeting,
	/// then the first collection line.
	/// </summary>
	public IEnumerator TutorialSellWelcomeHelper()
	{
		Refresh();
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(SayHelloHelper());
		
		Refresh();
		continueMessage.functionName = "TutorialSellAchievements";
		ShowMermaidSpeech(TUTORIAL_TEXT.SELL_WELCOME);
	}
	
	public void TutorialSellAchievements()
	{
		Refresh();
		continueMessage.functionName = "TutorialSellForYou";
		ShowMermaidSpeech(TUTORIAL_TEXT.SELL_ACHIEVEMENTS);
	}

	public void TutorialSellForYou()
	{
		Refresh();
        continueMessage.functionName = "TutorialSellArrowBanana";
		ShowMermaidSpeech(TUTORIAL_TEXT.SELL_FORYOU);
        // Calls AddToCollection(0, 1) only once per device. The PlayerPrefs key is stored outside
        // gameData, so repeating this step, even on a fresh save, adds nothing more.
        if (!PlayerPrefs.HasKey("GotTutorialBanana")) {
            saveLoadManager.gameData.AddToCollection(0, 1);
            PlayerPrefs.SetInt("GotTutorialBanana", 1);
        }
	}

	/// <summary>
	/// Arrow step: it clears the continue target, stops the pulse and shows the item arrow.
	/// </summary>
	public void TutorialSellArrowBanana()
	{
		Refresh();
        continueColorTween.enabled = false;
        helperArrowBanana.Show();
	}

	/// <summary>
	/// Selects the item in the treasures view through its StickyIconTreasuresManager, found by full
	/// hierarchy path, then shows the first sell arrow. Renaming any object on that path breaks the
	/// lookup.
	/// </summary>
	public void TutorialSellArrowSellOne()
	{
		Refresh();
		Chime();
		GameObject.Find("UIMenu/UICamera/Panel/Treasures/Anchor_Left/Button_Large/StickyIcons")
			.GetComponent<StickyIconTreasuresManager>()
				.SelectBanana();
		helperArrowSellOne.Show();
	}

	public void TutorialSellArrowSellTwo()
	{
		StartCoroutine(TutorialSellArrowSellTwoHelper());
	}

	/// <summary>
	/// Moves the menu from treasures into sell mode on both FEMenu and the sticky icons, then waits
	/// one second before showing the second sell arrow.
	/// </summary>
	public IEnumerator TutorialSellArrowSellTwoHelper()
	{
		Refresh();
		Chime();
        FEMenu feMenu = GameObject.Find("UIMenu").GetComponent<FEMenu>();
		feMenu.LeaveTreasures();
		feMenu.EnterSell();
        GameObject.Find("UIMenu/UICamera/Panel/Treasures/Anchor_Left/Button_Large/StickyIcons")
			.GetComponent<StickyIconTreasuresManager>()
				.EnterSell();

		yield return new WaitForSeconds(1.0f);

		helperArrowSellTwo.Show();
	}

	public void TutorialSellKeepItUp()
	{
		StartCoroutine(TutorialSellKeepItUpHelper());
	}

	/// <summary>
	/// Sets hasSoldTreasure before calling Sell, so the flag is already in place when
	/// EndTutorial_Sell runs. That is why EndTutorial_Sell sets no flag of its own.
	/// </summary>
	public IEnumerator TutorialSellKeepItUpHelper()
	{
		Refresh();
		Chime();

		saveLoadManager.gameData.hasSoldTreasure = true;
		GameObject.Find("UIMenu/UICamera/Panel/Treasures/Anchor_Left/Button_Large/StickyIcons")
			.GetComponent<StickyIconTreasuresManager>()
				.Sell();

		yield return new WaitForSeconds(1.0f);

		continueMessage.functionName = "EndTutorial_Sell";
		ShowMermaidSpeech(TUTORIAL_TEXT.SELL_KEEPITUP);
    }
    
	//=====================================
	// Supers
	//=====================================

	// TUTORIAL_TEXT.SUPERS_CHECKITOUT related
	public void TutorialSupersCheckItOut()
	{
		StartCoroutine(TutorialSupersCheckItOutHelper());
	}
	
	/// <summary>
	/// Shows the first supers line after a one-second pause. TutorialSupersReloadToSupers also
	/// restarts the sequence here.
	/// </summary>
	public IEnumerator TutorialSupersCheckItOutHelper()
	{
		Refresh();
		yield return new WaitForSeconds(1.0f);
		
		continueMessage.functionName = "TutorialSupersLockedUp";
		ShowMermaidSpeech(TUTORIAL_TEXT.SUPERS_CHECKITOUT);
	}
	
	public void TutorialSupersLockedUp()
	{
		Refresh();
		continueMessage.functionName = "TutorialSupersComeBack";
		ShowMermaidSpeech(TUTORIAL_TEXT.SUPERS_LOCKEDUP);
	}
	
	public void TutorialSupersComeBack()
	{
		Refresh();
		continueMessage.functionName = "TutorialSupersEmptyHanded";
		ShowMermaidSpeech(TUTORIAL_TEXT.SUPERS_COMEBACK);
	}
	
	public void TutorialSupersEmptyHanded()
	{
		Refresh();
		continueMessage.functionName = "TutorialSupersToReload";
		ShowMermaidSpeech(TUTORIAL_TEXT.SUPERS_EMPTYHANDED);
	}
	
	public void TutorialSupersToReload()
	{
		Refresh();
		continueMessage.functionName = "TutorialSupersReload";
		ShowMermaidSpeech(TUTORIAL_TEXT.SUPERS_TORELOAD);
	}
	
	public void TutorialSupersReload()
	{
		StartCoroutine(TutorialSupersReloadHelper());
	}

	/// <summary>
	/// Stops the pulse, switches the shop from the supers view to reload (EnterShopReload with
	/// false), then shows the reload line after one second.
	/// </summary>
	public IEnumerator TutorialSupersReloadHelper()
	{
		Refresh();
		Chime();
		continueColorTween.enabled = false;
        FEMenu feMenu = GameObject.Find("UIMenu").GetComponent<FEMenu>();
		feMenu.LeaveShopSupers();
		feMenu.EnterShopReload(false);

		yield return new WaitForSeconds(1.0f);

		continueMessage.functionName = "TutorialSupersLaserRounds";
		ShowMermaidSpeech(TUTORIAL_TEXT.SUPERS_RELOAD);
	}
	
	/// <summary>
	/// Gives the free ammo through FEMenu, then shows the line without the background tint. The
	/// ammo arrow is shown after ShowMermaidSpeech, so nothing hides it again.
	/// </summary>
	public void TutorialSupersLaserRounds()
	{
		Refresh();
        GameObject.Find("UIMenu").GetComponent<FEMenu>().Tutorial_FreeAmmo();
		
		continueMessage.functionName = "TutorialSupersNextTime";
		ShowMermaidSpeech(TUTORIAL_TEXT.SUPERS_LASERROUNDS, false);
        helperArrowAmmo.Show();
	}
	
	public void TutorialSupersNextTime()
	{
		Refresh();
		continueMessage.functionName = "EndTutorial_Supers";
		ShowMermaidSpeech(TUTORIAL_TEXT.SUPERS_NEXTTIME);
    }

	/// <summary>
	/// Alternate entry point: two lines, and then TutorialSupersReloadToSupers sends the shop back
	/// to the supers view and restarts from TutorialSupersCheckItOut.
	/// </summary>
	public void TutorialSupersBeforeWeReload()
	{
		StartCoroutine(TutorialSupersBeforeWeReloadHelper());
	}

	public IEnumerator TutorialSupersBeforeWeReloadHelper()
	{
		Refresh();
		yield return new WaitForSeconds(1.0f);
		
		continueMessage.functionName = "TutorialSupersStickWithMe";
		ShowMermaidSpeech(TUTORIAL_TEXT.SUPERS_BEFOREWERELOAD);
	}
	
	public void TutorialSupersStickWithMe()
	{
		Refresh();
		continueMessage.functionName = "TutorialSupersReloadToSupers";
		ShowMermaidSpeech(TUTORIAL_TEXT.SUPERS_STICKWITHME);
	}

	/// <summary>
	/// Swaps reload back to supers, then starts the CheckItOut coroutine, whose own Refresh and
	/// one-second pause come before the first supers line.
	/// </summary>
	public void TutorialSupersReloadToSupers()
	{
		Refresh();
		Chime();
		continueColorTween.enabled = false;
        FEMenu feMenu = GameObject.Find("UIMenu").GetComponent<FEMenu>();
		feMenu.LeaveShopReload();
		feMenu.EnterShopSupers();

		TutorialSupersCheckItOut();
    }

	//=====================================
	// Upgrades
	//=====================================

	// TUTORIAL_TEXT.UPGRADE_UPGRADEHERE
	public void TutorialUpgradeUpgradeHere()
	{
		StartCoroutine(TutorialUpgradeUpgradeHereHelper());
	}
	
	public IEnumerator TutorialUpgradeUpgradeHereHelper()
	{
		Refresh();
		yield return new WaitForSeconds(1.0f);
		
		continueMessage.functionName = "TutorialUpgradeLoveIt";
		ShowMermaidSpeech(TUTORIAL_TEXT.UPGRADE_UPGRADEHERE);
	}
	
	// TUTORIAL_TEXT.UPGRADE_LOVEIT
	public void TutorialUpgradeLoveIt()
	{
		Refresh();
		continueMessage.functionName = "EndTutorial_Upgrade";
		ShowMermaidSpeech(TUTORIAL_TEXT.UPGRADE_LOVEIT);
	}
	
	/// <summary>
	/// Ends through EndTutorial_Upgrade like TutorialUpgradeLoveIt, but with a different closing
	/// line.
	/// </summary>
	public void TutorialUpgradeAllForNow()
	{
		Refresh();
		continueMessage.functionName = "EndTutorial_Upgrade";
		ShowMermaidSpeech(TUTORIAL_TEXT.UPGRADE_ALLFORNOW);
	}

	//=====================================
	// Chest Gameplay
	//=====================================
	public void TutorialEncounterChest()
	{
		Refresh();
		TimeScaling.SetTimeScale(0); // pause the game

		continueMessage.functionName = "TutorialEncounterChestHello";
        ShowMermaidSpeech(TUTORIAL_TEXT.GAMEPLAY_CHEST);
	}
        
	public void TutorialEncounterChestHello()
	{
        // If the greeting has already been given, it goes straight to the ending. Otherwise it
        // shows the combined greeting and marks hasSaidFirstHello, so the two-line greeting in
        // SayHelloHelper never runs later.
        if (saveLoadManager.gameData.hasSaidFirstHello)
        {
            EndTutorial_Chest();
            return;
        }

		Refresh();
		continueMessage.functionName = "EndTutorial_Chest";
        ShowMermaidSpeech(TUTORIAL_TEXT.GAMEPLAY_CHESTHELLO);

        saveLoadManager.gameData.hasSaidFirstHello = true;
	}

	/// <summary>
	/// Clears the overlay, drops the blocker and stops the pulse. When all menu tutorials are seen
	/// and the chest has been met, it marks tutorialsComplete, lets PurchaseHandler check
	/// completion and destroys this object. It then saves and sends EnableUI to every object tagged
	/// UI; DontRequireReceiver skips objects without that method without raising an error.
	/// </summary>
	public void EndTutorial()
	{
		Refresh();
        blocker.active = false;
		continueColorTween.enabled = false;
        Chime();

        if (saveLoadManager.gameData.HasSeenAllMenuTutorials() && saveLoadManager.gameData.hasEncounteredChest)
        {
            saveLoadManager.gameData.tutorialsComplete = true;
            PurchaseHandler.instance.SeeIfAllTutorialsAreDone();
        	// Destroy takes effect at the end of the frame, so the save and the EnableUI broadcast
        	// below still run.
        	Destroy(gameObject);
        }

		SaveLoadManager.instance.SaveData(string.Empty);
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("UI"))
            go.SendMessage("EnableUI", SendMessageOptions.DontRequireReceiver);
	}

	public void EndTutorial_Shop()
	{
		saveLoadManager.gameData.hasEnteredShop = true;
		EndTutorial();
	}

	public void EndTutorial_Hearts()
	{
        // Copies gameData out, sets the flags and assigns it back, which keeps the change even if
        // GameDataVO is a value type.
        GameDataVO gameData = saveLoadManager.gameData;
		gameData.hasUpgradedHearts = true;
		gameData.hasEnteredShop = true;
        saveLoadManager.gameData = gameData;
		EndTutorial();
	}

	public void EndTutorial_Sell()
	{
		EndTutorial();
	}

	public void EndTutorial_Supers()
	{
        GameDataVO gameData = saveLoadManager.gameData;
		gameData.hasSeenSupers = true;
		gameData.hasEnteredShop = true;
        saveLoadManager.gameData = gameData;
		EndTutorial();
	}

	public void EndTutorial_Upgrade()
	{
        GameDataVO gameData = saveLoadManager.gameData;
		gameData.hasSeenUpgrades = true;
		gameData.hasEnteredShop = true;
        saveLoadManager.gameData = gameData;
		EndTutorial();
	}

	public void EndTutorial_Chest()
	{
        // Sets hasEncounteredChest, then restores the time scale to 1 before EndTutorial, undoing
        // the pause from TutorialEncounterChest.
        GameDataVO gameData = saveLoadManager.gameData;
		gameData.hasEncounteredChest = true;
        saveLoadManager.gameData = gameData;
		TimeScaling.SetTimeScale(1); // resume the game
		EndTutorial();
	}

    /// <summary>
    /// Also runs on every continue press through the extra UIButtonMessage added in Start.
    /// </summary>
    public void Chime()
    {
        sfxManager.PlaySfxChime();
    }

    /// <summary>
    /// Maps a key to its speech text, where \n sets the bubble's line breaks. Any value without a
    /// case returns the empty string the method starts with.
    /// </summary>
    public string GetTutorialTextFromEnum(TUTORIAL_TEXT value)
    {
        string text = string.Empty;
        switch (value)
        {
            case TUTORIAL_TEXT.HELLO_IMALICIA:
                text = "Hi!  I'm Alicia the mermaid.\nNice to meet you.";
                break;

            case TUTORIAL_TEXT.HELLO_GETSTARTED:
                text = "I'll help you get started in\nSuper Waves Survivor.";
                break;
    
            case TUTORIAL_TEXT.GAMEOVER_TO_HEARTS:
                text = "Let's upgrade your health!\nI'll meet you in the shop.\n;)";
                break;

            case TUTORIAL_TEXT.GAMEOVER_TO_SELL:
                text = "Let's go check out\nyour collection.\n:p";
                break;

            case TUTORIAL_TEXT.GAMEOVER_TO_SUPERS:
                text = "Follow me to the shop and\nI'll show you something Super!\n^_^";
                break;

            case TUTORIAL_TEXT.GAMEOVER_TO_UPGRADE:
                text = "The supers are pretty cool,\nright?  I'll show you how to\nmake them even better!";
                break;
            
            case TUTORIAL_TEXT.SHOP_FOUNDIT:
                text = "Looks like you've found\nthe shop on your own.";
                break;

            case TUTORIAL_TEXT.SHOP_LOOKAROUND:
                text = "Take a look around and\nI'll help however I can!";
                break;
    
            case TUTORIAL_TEXT.HEARTS_GOAHEAD:
                text = "Go ahead and buy a heart.\nFirst one is on me!\n<3";
                break;

            case TUTORIAL_TEXT.HEARTS_PLUSONE:
                text = "Each additional heart will\ngive you +1 Hit Point.\n";
                break;
    
            case TUTORIAL_TEXT.HEARTS_SMALLCASE:
                text = "Your case looks a little small.\nI'll help you though!";
                break;
    
            case TUTORIAL_TEXT.HEARTS_ONEMORE:
                text = "Each upgrade will let you\nbring along one more shot\nfor whatever super you equip!";
                break;

            case TUTORIAL_TEXT.HEARTS_SEEYOUSOON:
                text = "You're welcome and I'll see\nyou soon!\n:)";
                break;

            case TUTORIAL_TEXT.SELL_WELCOME:
                text = "Welcome to your collection.\nYou can sell treasures\nhere to get more coins.";
                break;

            case TUTORIAL_TEXT.SELL_ACHIEVEMENTS:
                text = "You can also collect treasures\nto unlock achievements.\n:o";
                break;
    
            case TUTORIAL_TEXT.SELL_FORYOU:
                text = "I brought you a treasure\nfrom the depths of the ocean.\nSell it to get some coins!";
                break;
    
            case TUTORIAL_TEXT.SELL_KEEPITUP:
                text = "That's some good selling\ntechnique. Keep it up and\nyou'll be rich with upgrades!";
                break;
    
            case TUTORIAL_TEXT.SUPERS_CHECKITOUT:
                text = "Check out the Supers!\nThey're ultra powerful but\nrequire ammo to use.";
                break;

            case TUTORIAL_TEXT.SUPERS_LOCKEDUP:
                text = "I'd get a Super for you but\nit's locked up tight.\n:(";
                break;
    
            case TUTORIAL_TEXT.SUPERS_COMEBACK:
                text = "Don't forget to come back\nwhen you have enough coins.\nI promise it's worth it!";
                break;
    
            case TUTORIAL_TEXT.SUPERS_EMPTYHANDED:
                text = "Either way, I won't leave\nyou empty handed.";
                break;
    
            case TUTORIAL_TEXT.SUPERS_TORELOAD:
                text = "Let's head over to Reload.";
                break;
    
            case TUTORIAL_TEXT.SUPERS_RELOAD:
                text = "You can reload your Supers\nhere when you run out of\nammo.";
                break;

            case TUTORIAL_TEXT.SUPERS_LASERROUNDS:
                text = "I bought you 3 Laser Rounds\nYou can thank me by using\nthem when you buy the laser.\n;)";
                break;

            case TUTORIAL_TEXT.SUPERS_NEXTTIME:
                text = "See you next time!\n:)";
                break;

			case TUTORIAL_TEXT.SUPERS_BEFOREWERELOAD:
                text = "Reloading?  You haven't\neven seen the Supers yet!\n>_<";
                break;
    
            case TUTORIAL_TEXT.SUPERS_STICKWITHME:
                text = "Stick with me.\nI'll take care of you.\n;)";
                break;
    
            case TUTORIAL_TEXT.UPGRADE_UPGRADEHERE:
                text = "You can upgrade your Supers\nhere.  This will make them\neven more powerful.";
                break;

            case TUTORIAL_TEXT.UPGRADE_LOVEIT:
                text = "I love upgrading stuff!\n^_^";
                break;

            case TUTORIAL_TEXT.UPGRADE_ALLFORNOW:
                text = "That's all the help I have\nto offer for now.\nSee you around!";
                break;
    
            case TUTORIAL_TEXT.GAMEPLAY_CHEST:
                text = "Whoa!\nAlways loot some booty, Johnny!\nFollow the flashing arrow!";
                break;
    
            case TUTORIAL_TEXT.GAMEPLAY_CHESTHELLO:
                text = "By the way, I'm Alicia the mermaid.\nBut this is no time for tutorials!\nGo smack that chest!";
				break;

		}
        return text;
    }
}
