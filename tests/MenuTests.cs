// Boot and the front-end menu (jobs.md §1 B1–B2, §2 M1–M10, M21–M23).
using UnityEngine;
using Xunit;

/// <summary>
/// Each case boots a fresh game with new Play, using optional core count, platform and data folder,
/// and mostly starts from the Play.Menu command string.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Path prefixes for the main menu and options panel anchors; each case appends an anchor name
	/// and the object below it.
	/// </summary>
	const string Main = "UIMenu/UICamera/Panel/Main/Anchor_";
	const string Options = "UIMenu/UICamera/Panel/Options/Anchor_";

	[Fact]
	public void BootShowsTheTitleAndATapOpensTheMainMenu()
	{
		var play = new Play();
		// A tap while the letters are still building only finishes the build.
		string printed = play.Do("wait 200\nclick UIMenu/UICamera/Panel/Intro/Anchor_Center/Logo\nwait 40\nshow UIMenu/UICamera/Panel/Main\nshow UIMenu/UICamera/Panel/Intro");
		// The trailing line break makes sure the scene loaded is exactly Scene01.
		Assert.Contains("Loaded scene: Scene01\n", printed);
		// The first tap only finished the title, so the main menu is still off screen.
		Assert.Contains("show UIMenu/UICamera/Panel/Main: nothing on screen", printed);
		Assert.Contains("label \"TOUCH TO START\" alpha 1.00", printed);
		// The second tap opens the main menu, and each of the six buttons must then be drawn at
		// full alpha.
		printed = play.Do("click UIMenu/UICamera/Panel/Intro/Anchor_Center/Logo\nwait 40\nshow UIMenu/UICamera/Panel/Main");
		foreach (string button in new[] { "Play", "Shop", "Treasures", "HighScores", "Options", "HowToPlay" })
		{
			Assert.Contains("Button_" + button + ": sprite Button_" + button + " alpha 1.00", printed);
		}
		// Once the main menu is up, the "touch to start" prompt is hidden.
		Assert.Contains("nothing on screen", play.Do("show UIMenu/UICamera/Panel/Intro/Anchor_Center/Logo/TouchStart"));
	}

	[Fact]
	public void TheScreenTurnsWithTheDevice()
	{
		var play = new Play();
		// Only the two landscape orientations turn the screen, and turning to portrait prints no
		// orientation line at all.
		Assert.Contains("Screen.orientation: LandscapeRight", play.Do("orient LandscapeRight\nwait 1"));
		Assert.Contains("Screen.orientation: LandscapeLeft", play.Do("orient LandscapeLeft\nwait 1"));
		Assert.DoesNotContain("Screen.orientation", play.Do("orient Portrait\nwait 1"));
	}

	[Fact]
	public void AOneCoreDeviceIsTurnedAway()
	{
		// With a single core, 400 frames show only the error label and its code, and the title
		// scene never loads.
		string printed = new Play(cores: 1).Do("wait 400");
		Assert.Contains("Label_Error: Minimum qualifications to run this game are:", printed);
		Assert.Contains("EC: 500", printed);
		Assert.DoesNotContain("Loaded scene: Scene01", printed);
	}

	[Fact]
	public void AnIdleMainMenuGoesBackToTheTitle()
	{
		var play = new Play();
		play.Do(Play.Menu);
		Assert.Contains("nothing on screen", play.Do("show UIMenu/UICamera/Panel/Intro/Anchor_Center/Logo/TouchStart"));
		// After 500 idle frames on the main menu, the title prompt is back on screen.
		Assert.Contains("label \"TOUCH TO START\"", play.Do("wait 500\nshow UIMenu/UICamera/Panel/Intro/Anchor_Center/Logo/TouchStart"));
	}

	[Fact]
	public void OptionsAreKeptForTheNextLaunch()
	{
		var play = new Play();
		play.Do(Play.Menu + "\nclick " + Main + "BottomLeft/Button_Options\nwait 30");
		// Slides set the music to 0.5 and the effects to 0.25 before the checkboxes are clicked.
		play.Do("slide " + Options + "Right/MusicVolume 0.5\nslide " + Options + "Right/SfxVolume 0.25");
		play.Do("click " + Options + "Left/Vibration/Checkbox\nclick " + Options + "Left/LargeButtons/Checkbox\nwait 5");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("SfxVolume"));
		// Each click turns its setting over, so vibration ends at 0 and large buttons at 1.
		Assert.Equal(0, PlayerPrefs.GetInt("Vibrate"));
		Assert.Equal(1, PlayerPrefs.GetInt("LargeButtons"));
		// Choosing large buttons also enlarges the checkbox's icon to 109 by 109.
		Assert.Equal(new Vector3(109.0f, 109.0f, 1.0f), GameObject.Find(Options + "Left/LargeButtons/Icon").transform.localScale);

		// Quitting first and then booting a second player on the same data folder checks that the
		// options survived the restart, not just that they were set in memory.
		play.Do("quit");
		var next = new Play(play.Data);
		next.Do(Play.Menu);
		Assert.Equal(0.5f, Play.Find<UISlider>(Options + "Right/MusicVolume/Slider").sliderValue);
		// Index 1 among the AudioSources below the effects manager depends on child order and must
		// carry the saved effects volume.
		Assert.Equal(0.25f, SfxManager.instance.GetComponentsInChildren<AudioSource>()[1].volume);
		Assert.True(Play.Find<UICheckbox>(Options + "Left/LargeButtons/Checkbox").isChecked);
		Assert.False(Play.Find<UICheckbox>(Options + "Left/Vibration/Checkbox").isChecked);
		// In a run, the attack control must be the large button and the normal one must not be
		// drawn.
		string hud = next.Do(Play.Start + "\nshow UIGame/UICamera/Panel_HUD/Controls_BottomRight");
		Assert.Contains("ControlButtonBig_Attack: sprite", hud);
		Assert.DoesNotContain("ControlButton_Attack: sprite", hud);
	}

	[Fact]
	public void TheEffectsVolumeHoldsForJohnnysVoice()
	{
		var play = new Play();
		play.Do(Play.Menu + "\nclick " + Main + "BottomLeft/Button_Options\nwait 30\nslide " + Options + "Right/SfxVolume 0.5");
		// The volume is set, then a run is started and rocking out begins.
		play.Do("click " + Options + "BottomLeft/Button_Back\nwait 30\n" + Play.Start + "\npress Celebrate\nwait 1\nrelease Celebrate\nwait 5");
		Assert.True(SfxManager.instance.IsRockingOut());
		// While rocking out, the AudioSource at index 3 under the effects manager must play at the
		// 0.5 effects volume, not at a level of its own.
		Assert.Equal(0.5f, SfxManager.instance.GetComponentsInChildren<AudioSource>()[3].volume);
	}

	[Fact]
	public void RestoringPurchasesAsksTheStoreAndSaysWhatCameOfIt()
	{
		var play = new Play();
		play.Do(Play.Menu + "\nclick " + Main + "BottomLeft/Button_Options\nwait 30");
		// Asking to restore prints the confirm button's label. Nothing comes back, so removeAds
		// stays false.
		string printed = play.Do("click " + Options + "Left/Purchases\nwait 10");
		Assert.Contains(Options + "Center/RestoreConfirmButton/Label: ", printed);
		Assert.False(Play.Saved.removeAds);
		// Confirming clears the options panel's Center anchor.
		Assert.Contains("nothing on screen", play.Do("click " + Options + "Center/RestoreConfirmButton\nwait 30\nshow " + Options + "Center"));
	}

	[Fact]
	public void TheAboutLinksOpenForThePlatform()
	{
		// The same click sequence runs on the default Linux player and on Android, and each must
		// open the link for its platform.
		string about = Play.Menu + "\nclick " + Main + "BottomLeft/Button_HowToPlay\nwait 30\nclick UIMenu/UICamera/Panel/About/Anchor_Center/Button_GetGames";
		Assert.Contains("OpenURL: http://www.samplestudio.example/games.html", new Play().Do(about));
		Assert.Contains("OpenURL: market://search?q=pub:Sample+Studio", new Play(platform: RuntimePlatform.Android).Do(about));
	}

	[Fact]
	public void TipsCycleWithNext()
	{
		var play = new Play();
		play.Do(Play.Menu + "\nclick " + Main + "BottomLeft/Button_HowToPlay\nwait 30\nclick UIMenu/UICamera/Panel/About/Anchor_Center/Button_Tips\nwait 30");
		// The tips open on the first page, and one Next click turns to the second.
		Assert.Contains("Tips_Johnny: sprite Tips_Johnny alpha 1.00", play.Do("show UIMenu/UICamera/Panel/Tips"));
		Assert.Contains("Tips_Carolina: sprite Tips_Carolina alpha 1.00", play.Do("click UIMenu/UICamera/Panel/Tips/CommonButtons/Anchor_Top/Button_Next\nwait 30\nshow UIMenu/UICamera/Panel/Tips"));
	}

	[Fact]
	public void HighScoresCheckInWithHeyzapOnAPhone()
	{
		// Opening the high scores on Android prints the library's check-in call.
		Assert.Contains("HeyzapLib.checkin()", new Play(platform: RuntimePlatform.Android).Do(Play.Menu + "\nclick " + Main + "BottomLeft/Button_HighScores\nwait 30"));
	}

	[Fact]
	public void TheCrossPromotionNoticeShowsOnce()
	{
		var play = new Play(platform: RuntimePlatform.Android);
		// The notice prints with its title, text, two button labels and link within the first 100
		// frames, then quit ends the first launch.
		Assert.Contains("CustomDialog.ShowLinkNotification(A new game from the studio, Johnny's friends have a new adventure. Take a look?, Show me, Not now, http://promo.example/crosspromote/android/superwavessurvivor/)", play.Do("wait 100\nquit"));
		// A second launch on the same data folder must print no dialog, so having shown the notice
		// is kept in the data folder.
		Assert.DoesNotContain("CustomDialog", new Play(play.Data, RuntimePlatform.Android).Do("wait 100"));
	}

	[Fact]
	public void ALoadingScreenWithOneTipComesBetweenScenes()
	{
		var play = new Play();
		// Play, then Continue on the super-select panel, leads to the loading scene. The screen is
		// shown 15 frames later.
		string printed = play.Do(Play.Menu + "\nclick " + Main + "BottomRight/Button_Play\nwait 20\nclick UIMenu/UICamera/Panel/SelectSuper/Anchor_BottomRight/Button_Continue\nwait 15\nshow TipsLoadScreen");
		Assert.Contains("Loaded scene: Loading", printed);
		Assert.Contains("Common: label \"LOADING...\"", printed);
		// Exactly one printed line may contain a quoted label ending in " TIP".
		Assert.Single(printed.Split('\n'), line => line.Contains(" TIP\""));
		// By then the menu objects are gone. After 150 more frames the loading screen has given
		// way to the game, with time at full speed.
		Assert.Null(GameObject.Find("UIMenu"));
		play.Do("wait 150");
		Assert.Null(GameObject.Find("TipsLoadScreen"));
		Assert.NotNull(GameObject.Find("UIGame"));
		Assert.Equal(1.0f, Time.timeScale);
	}
}
