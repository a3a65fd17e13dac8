// The front-end menu scene ("Scene01"): UIMenu (FEMenu) with the title intro and every panel's widgets, wired to
// the menu's methods as the editor's UIButtonMessages were; the menu sea, boat and camera; FEUpdateManager.
using UnityEngine;

/// <summary>
/// Builds the front-end menu scene in code. Create builds the world first: camera, sea, sleeping
/// boat and update manager. It then makes a UI root whose root object `ui` is the target of nearly
/// every button message, and hangs each screen under one shared Panel. FEMenu is added to `ui`
/// last, with its achievement IDs. Treasures returns the StickyIconTreasuresManager, and Sell then
/// fills in that manager's sell-screen fields, so Treasures must run before Sell. stickyNames and
/// selectMessages are parallel arrays read with the same index.
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// The thirty treasure names, in grid order. Each is a sprite suffix ("sticky_FE_" + name) for
	/// both the grid buttons and the large icons. Index i pairs with selectMessages[i] and with
	/// large icon StickyIcons(i+1), so reordering one list means reordering the other as well.
	/// </summary>
	static readonly string[] stickyNames =
	{
		"banana", "apple", "grapes", "pineapple", "orange", "cherry", "fancyring", "pearls", "watch", "earrings",
		"ring", "necklace", "bonbon", "icecream", "chocobar", "cake", "cupcake", "lollypop", "goldbars", "bills",
		"coin", "crown", "chalice", "jewel", "burger", "hotdog", "pizza", "fries", "chickenleg", "sushi"
	};

	/// <summary>
	/// Treasures reads selectMessages[i] for every index of stickyNames, so this array must be at
	/// least as long and in the same order. Otherwise a button selects the wrong treasure, or the
	/// loop throws IndexOutOfRangeException.
	/// </summary>
	static readonly string[] selectMessages =
	{
		"SelectBanana", "SelectApple", "SelectGrapes", "SelectPineapple", "SelectOrange", "SelectCherries",
		"SelectFancyRing", "SelectPearls", "SelectWatch", "SelectEarrings", "SelectRing", "SelectNecklace",
		"SelectBonBon", "SelectIceCream", "SelectChocolate", "SelectCake", "SelectCupcake", "SelectLollipop",
		"SelectGoldBars", "SelectBills", "SelectCoin", "SelectCrown", "SelectChalice", "SelectJewel",
		"SelectBurger", "SelectHotdog", "SelectPizza", "SelectFries", "SelectChicken", "SelectSushi"
	};

	public static void Create()
	{
		CreateWorld();

		// UIRoot returns the UI camera. Its parent is the root object, which becomes `ui`: the
		// receiver of the button messages and the holder of FEMenu.
		GameObject cam = Build.UIRoot("UIMenu");
		GameObject ui = cam.transform.parent.gameObject;
		ui.tag = "UI";
		// NGUI's clipRange is centre x, centre y, width, height. So this panel clips to an 800×480
		// area centred on (200, 300). The intro's sun is placed under this panel by path, so the
		// clip applies to it.
		Build.Node(cam, "Panel_Sun").Add<UIPanel>(p => p.clipRange = new Vector4(200.0f, 300.0f, 800.0f, 480.0f));
		// The single panel that every screen (Intro, Main, Common, Options, Treasures, Sell, the
		// shops, About, Tips) is built under.
		Transform panel = Build.Node(cam, "Panel").Add<UIPanel>().transform;

		Intro(ui, cam.transform, panel);
		Main(ui, panel);
		Common(panel);
		Options(ui, panel);
		// Treasures creates the manager that Sell needs, so these two calls keep this order.
		StickyIconTreasuresManager stickies = Treasures(ui, panel);
		Sell(ui, panel, stickies);
		Shops(ui, panel);
		About(ui, panel);

		// Added after every widget exists. The achievement fields below are filled on the returned
		// component.
		FEMenu menu = ui.Add<FEMenu>();
		menu.achBigButtons = Achievement("big_buttons");
		menu.achBuyLaser = Achievement("buy_laser");
		menu.achBuyAmmo = Achievement("buy_ammo");
		menu.achUpgradeJohnny = Achievement("upgrade_johnny");
		menu.achUpgradeLaserSize = Achievement("upgrade_laser_size");
		menu.achUpgradeLaserDuration = Achievement("upgrade_laser_duration");
		menu.achMaxJohnny = Achievement("max_johnny");
		menu.achMaxLaserSize = Achievement("max_laser_size");
		menu.achMaxLaserDuration = Achievement("max_laser_duration");
		menu.achCompletedTutorials = Achievement("completed_tutorials");
	}

	/// <summary>
	/// Builds both platform IDs from one name by prefixing. For example, "big_buttons" gives
	/// "ach_big_buttons" and "ios_ach_big_buttons". The loader scene also uses it for
	/// "completed_tutorials".
	/// </summary>
	public static HeyzapHelper.HeyzapAchievement Achievement(string name)
	{
		return new HeyzapHelper.HeyzapAchievement { achievementID = "ach_" + name, achievementIDIos = "ios_ach_" + name };
	}

	// The menu's sea, the sleeping Johnny's boat, its camera and the frame loop.
	static void CreateWorld()
	{
		GameObject camera = Build.MainCamera(-120.0f, 210.0f, 345.0f);
		// Shake factor 10 and falloff 2 are set in the initializer, before anything can shake the
		// camera.
		camera.Add<CameraLogic>(c => { c.shakeFactor = 10.0f; c.shakeFalloff = 2.0f; });

		WaterScene.MenuWater();

		// The boat sits at the origin under its own MainGameObjectPanel root.
		GameObject boat = Build.Node(Build.Root("MainGameObjectPanel"), "Boat").At(0.0f, 0.0f, 0.0f);
		// Position X and Z and all rotation are frozen, so the 160-mass body can only move up and
		// down.
		boat.Add<Rigidbody>(r => { r.mass = 160.0f; r.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation; });
		Build.Anim(Build.Node(boat, "guy_sleep"), 26, 200.0f, 200.0f, true);
		boat.Add<BoatFE>();
		Build.Node(boat, "BoatAnim").Add<BoatAnimFE>();

		// A separate root object that holds the menu's FEUpdateManager.
		Build.Root("FEUpdateManager").Add<FEUpdateManager>();
	}

	// The title: the logo's sprites and tweens; a click on the logo leaves it for the main menu.
	static void Intro(GameObject ui, Transform cam, Transform panel)
	{
		// The logo's 600×300 box is the touch area for the whole title.
		GameObject logo = Build.Node(panel, "Intro/Anchor_Center/Logo");
		Build.Box(logo, 600.0f, 300.0f);
		// A press on the logo sends IntroWhack to the menu. The second Send, with no trigger
		// given, sends EnterMain and then LeaveIntro, in that order.
		logo.Send(UIButtonMessage.Trigger.OnPress, ui, "IntroWhack");
		logo.Send(ui, "EnterMain", "LeaveIntro");

		GameObject waves = Build.Node(logo, "Waves");
		Build.Sprite(waves, "logo_waves");
		// The waves fade from transparent white to opaque white over one second.
		ColorTween(waves, new Color(1.0f, 1.0f, 1.0f, 0.0f), Color.white, 1.0f);

		GameObject survivor = Build.Node(logo, "TweenerSurvivor/Survivor");
		Build.Sprite(survivor, "logo_survivor");
		// The survivor turns to 5 degrees about Z over one second while it fades in.
		Build.Tween<TweenRotation>(survivor, 1.0f).to = new Vector3(0.0f, 0.0f, 5.0f);
		ColorTween(survivor, new Color(1.0f, 1.0f, 1.0f, 0.0f), Color.white, 1.0f);

		// The five letters get growing durations of 0.5 + 0.25·i seconds: S 0.5, U 0.75, P 1.0, E
		// 1.25, R 1.5.
		string[] letters = { "S", "U", "P", "E", "R" };
		for (int i = 0; i < letters.Length; i++)
		{
			GameObject letter = Build.Node(logo, "SuperLetters/Tweener" + letters[i]);
			Build.Sprite(letter, "logo_letter_" + letters[i]);
			ColorTween(letter, new Color(1.0f, 1.0f, 1.0f, 0.0f), Color.white, 0.5f + 0.25f * i);
			// Each letter scales up from zero over the same duration as its fade.
			TweenScale scale = Build.Tween<TweenScale>(letter, 0.5f + 0.25f * i);
			scale.from = Vector3.zero;
			// Only the last letter, R, with the longest tween at 1.5 s, reports back. It calls
			// IntroAnimComplete on the menu when its scale tween finishes.
			if (i == letters.Length - 1)
			{
				scale.eventReceiver = ui;
				scale.callWhenFinished = "IntroAnimComplete";
			}
		}

		GameObject flash = Build.Node(logo, "WhiteFlash");
		Build.Sprite(flash, "white_flash");
		// The flash runs the other way, from opaque white to fully transparent over 0.5 s.
		ColorTween(flash, Color.white, new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.5f);

		GameObject touch = Build.Node(logo, "TouchStart");
		// The prompt's label starts at alpha 0, so it is invisible when built.
		Build.Label(Build.Node(touch, "Label_TouchStart"), "TOUCH TO START").color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

		// Built from the camera under the Panel_Sun path rather than under `panel`, so the sun
		// falls inside that panel's clip range. It rises from y −100 to y 50 over 1.5 s.
		GameObject sun = Build.Node(cam, "Panel_Sun/Intro/Anchor_Center/Logo/SunTweener");
		TweenPosition sunTween = Build.Tween<TweenPosition>(sun, 1.5f);
		sunTween.from = new Vector3(0.0f, -100.0f, 0.0f);
		sunTween.to = new Vector3(0.0f, 50.0f, 0.0f);
		// A UITexture is added with no texture assigned here.
		Build.Node(sun, "Sun").Add<UITexture>();
	}

	/// <summary>
	/// Shared helper: it creates a TweenColor of the given duration, sets both colours and returns
	/// the tween so callers can change it further.
	/// </summary>
	static TweenColor ColorTween(GameObject go, Color from, Color to, float duration)
	{
		TweenColor tween = Build.Tween<TweenColor>(go, duration);
		tween.from = from;
		tween.to = to;
		return tween;
	}

	static void Main(GameObject ui, Transform panel)
	{
		Transform main = Build.Node(panel, "Main").transform;
		// Each button first sends Chime to the menu, then usually the Leave message of this screen
		// and the Enter message of the next.
		Build.Button(main, "Anchor_BottomRight/Button_Play", ui, "Chime", "LeaveMain", "EnterSupers");
		Build.Button(main, "Anchor_BottomRight/Button_Shop", ui, "Chime", "LeaveMain", "EnterShopSelect");
		Build.Button(main, "Anchor_BottomRight/Button_Treasures", ui, "Chime", "LeaveMain", "EnterTreasures");
		Build.Button(main, "Anchor_BottomRight/Button_RemoveAds", ui, "Chime", "LeaveMain", "EnterShopPremiumRemoveAds");
		// High Scores sends only Chime and EnterHighScores, with no LeaveMain, so the main screen
		// is not left.
		Build.Button(main, "Anchor_BottomLeft/Button_HighScores", ui, "Chime", "EnterHighScores");
		Build.Button(main, "Anchor_BottomLeft/Button_Options", ui, "Chime", "LeaveMain", "EnterOptions");
		Build.Button(main, "Anchor_BottomLeft/Button_HowToPlay", ui, "Chime", "LeaveMain", "EnterAbout");
	}

	static void Common(Transform panel)
	{
		// The letterbox bars, coin total and laser inventory shared across screens. Both counters
		// start with the text "0".
		Transform common = Build.Node(panel, "Common").transform;
		Build.Widget(common, "Anchor_Top/LetterboxTop");
		Build.Widget(common, "Anchor_Top/Icon_Coin");
		Build.TextLabel(common, "Anchor_Top/Label_TotalCoins", "0");
		Build.Widget(common, "Anchor_Bottom/LetterboxBottom");
		Build.SpriteLabel(common, "Anchor_BottomRight/Inventory_Laser", "0");
	}

	static void Options(GameObject ui, Transform panel)
	{
		Transform options = Build.Node(panel, "Options").transform;
		Build.Widget(options, "Anchor_TopLeft/Title_Options");
		Build.Button(options, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveOptions", "EnterMain");
		Slider(options, "Anchor_Right/MusicVolume", ui, "OnSliderChange_Music");
		Slider(options, "Anchor_Right/SfxVolume", ui, "OnSliderChange_Sfx");
		Checkbox(options, "Anchor_Left/Vibration", ui, "OnCheck_Vibration");
		// Only the large-buttons checkbox gets an extra Icon child.
		GameObject large = Checkbox(options, "Anchor_Left/LargeButtons", ui, "OnCheck_LargeButtons");
		Build.Node(large, "Icon");
		// Restoring purchases takes two steps: this button sends RestorePurchases, and the centre
		// RestoreConfirmButton (built with empty text) sends ConfirmRestorePurchases.
		Build.Button(options, "Anchor_Left/Purchases", ui, "Chime", "RestorePurchases");
		Build.LabelButton(options, "Anchor_Center/RestoreConfirmButton", "", ui, "Chime", "ConfirmRestorePurchases");
	}

	// A slider: its bar and thumb, each a collider; the value goes to the menu.
	static void Slider(Transform parent, string path, GameObject ui, string function)
	{
		GameObject go = Build.Node(parent, path);
		// The backing sprite takes the node's own name, for example "MusicVolume".
		Build.Sprite(go, go.name);
		GameObject bar = Build.Node(go, "Slider");
		// Only the 300×40 bar child is a collider and carries the UISlider. WavesUISlider sits on
		// the parent node.
		Build.Box(bar, 300.0f, 40.0f);
		bar.Add<UISlider>(s => { s.eventReceiver = ui; s.functionName = function; });
		go.Add<WavesUISlider>();
	}

	// A checkbox with its switch; a click on it toggles the option.
	static GameObject Checkbox(Transform parent, string path, GameObject ui, string function)
	{
		GameObject go = Build.Node(parent, path);
		Build.Sprite(go, go.name);
		GameObject box = Build.Node(go, "Checkbox");
		Build.Box(box, 120.0f, 60.0f);
		// Every checkbox starts unchecked and reports to the given menu method.
		box.Add<UICheckbox>(c => { c.eventReceiver = ui; c.functionName = function; c.startsChecked = false; });
		// The same click also sends Chime to the menu.
		box.Send(ui, "Chime");
		Build.Node(box, "Switch").Add<UISlicedSprite>(s => s.spriteName = "switch");
		go.Add<WavesUICheckbox>();
		return go;
	}

	static StickyIconTreasuresManager Treasures(GameObject ui, Transform panel)
	{
		Transform treasures = Build.Node(panel, "Treasures").transform;
		Build.Widget(treasures, "Anchor_TopLeft/Title_Treasures");
		Build.Button(treasures, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveTreasures", "EnterMain");
		GameObject sell = Build.Button(treasures, "Anchor_Left/Button_Sell", ui, "Chime", "LeaveTreasures", "EnterSell");
		GameObject large = LargeFrame(treasures);
		GameObject stickyIcons = Build.Node(large, "StickyIcons");
		StickyIcons(stickyIcons.transform);
		sell.Send(stickyIcons, "EnterSell");
		// Both labels start empty.
		GameObject quantity = Build.TextLabel(treasures, "Anchor_Left/Label_Quantity", "");
		GameObject flavour = Build.TextLabel(treasures, "Anchor_Center/Label_Flavour", "");

		// One button per treasure in stickyNames. Each has a frame, background, icon and lock
		// sprite and a 60×60 collider. Its click sends Chime to the menu and the matching Select
		// message to the treasure manager, so for example Button_banana sends SelectBanana.
		for (int i = 0; i < stickyNames.Length; i++)
		{
			GameObject button = Build.Node(treasures, "Anchor_Center/StickyGrid/Button_" + stickyNames[i]);
			Build.Sprite(button, "sticky_frame");
			Build.Sprite(Build.Node(button, "Background"), "sticky_background");
			Build.Sprite(Build.Node(button, "Icon"), "sticky_FE_" + stickyNames[i]);
			Build.Sprite(Build.Node(button, "Icon_Lock"), "sticky_FE_lock");
			Build.Box(button, 60.0f, 60.0f);
			button.Send(ui, "Chime");
			button.Send(stickyIcons, selectMessages[i]);
			button.Add<WavesUIButtonLockableSticky>();
		}

		// The manager lives on the StickyIcons node and takes its button and labels with
		// GetComponent. If the builders did not add WavesUIButtonBase or WavesUILabel, these
		// fields are left null.
		return stickyIcons.Add<StickyIconTreasuresManager>(m =>
		{
			m.sellButton = sell.GetComponent<WavesUIButtonBase>();
			m.labelQuantity = quantity.GetComponent<WavesUILabel>();
			m.labelFlavour = flavour.GetComponent<WavesUILabel>();
		});
	}

	// The large treasure's frame: its fader covers only its Background, not the treasure pictures under it.
	static GameObject LargeFrame(Transform panel)
	{
		// Shared by Treasures and Sell. Each call builds its own 200×200 clickable frame under the
		// given panel.
		GameObject go = Build.Node(panel, "Anchor_Left/Button_Large");
		Build.Sprite(Build.Node(go, "Background"), "Button_Large");
		Build.Box(go, 200.0f, 200.0f);
		go.Add<WavesUIButtonBackground>();
		return go;
	}

	// StickyIcons00 (the lock) to StickyIcons30, one large icon per treasure.
	static void StickyIcons(Transform parent)
	{
		// Builds 31 widgets, 0 through 30 inclusive, named with two digits. For example, i = 7
		// gives "StickyIcons07". i = 0 is the lock; i = 1 maps to stickyNames[0]
		// ("sticky_FE_banana") and i = 30 to stickyNames[29] ("sticky_FE_sushi"). This relies on
		// stickyNames holding exactly 30 entries.
		for (int i = 0; i <= 30; i++)
		{
			Build.Widget(parent, "StickyIcons" + i.ToString("00")).GetComponent<UISprite>().spriteName = i == 0 ? "sticky_FE_lock" : "sticky_FE_" + stickyNames[i - 1];
		}
	}

	static void Sell(GameObject ui, Transform panel, StickyIconTreasuresManager stickies)
	{
		Transform sell = Build.Node(panel, "Sell").transform;
		// The sell screen's quantity and sell buttons target the same manager object the treasure
		// grid uses.
		GameObject stickyIcons = stickies.gameObject;
		Build.Widget(sell, "Anchor_TopLeft/Title_Sell");
		Build.Button(sell, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveSell", "EnterTreasures");
		Build.Widget(sell, "Anchor_Center/Icon_Coin");
		GameObject value = Build.TextLabel(sell, "Anchor_Center/Label_SellValue", "");
		// Each of these buttons sends its action to the manager, and its extra Send also chimes on
		// the menu.
		Build.Button(sell, "Anchor_Center/Button_Left", stickyIcons, "DecreaseSellQuantity").Send(ui, "Chime");
		Build.Button(sell, "Anchor_Center/Button_Right", stickyIcons, "IncreaseSellQuantity").Send(ui, "Chime");
		GameObject howMany = Build.TextLabel(sell, "Anchor_Center/Label_SellQuantity", "");
		Build.Button(sell, "Anchor_Center/Button_Sell", stickyIcons, "Sell").Send(ui, "Chime");
		GameObject large = LargeFrame(sell);
		// A second full set of 31 icons under the sell screen's frame. It is handed to the manager
		// as sellCloneTransform.
		GameObject clone = Build.Node(large, "StickyIcons");
		StickyIcons(clone.transform);
		GameObject quantity = Build.TextLabel(sell, "Anchor_Left/Label_Quantity", "");
		// The manager was built in Treasures without these fields. They are filled here, so the
		// sell-side fields are set only once Sell has run.
		stickies.sellCloneTransform = clone.transform;
		stickies.labelSellValue = value.GetComponent<WavesUILabel>();
		stickies.labelSellHowMany = howMany.GetComponent<WavesUILabel>();
		stickies.labelSellQuantity = quantity.GetComponent<WavesUILabel>();
	}

	static void Shops(GameObject ui, Transform panel)
	{
		// Eight shop screens are built in turn. Their Back buttons return to ShopSelect, except on
		// SelectSuper, which returns to Main, and ShopSelect itself, which returns to Main.
		Transform reload = Build.Node(panel, "ShopReload").transform;
		Build.Widget(reload, "Anchor_TopLeft/Title_Reload");
		Build.Button(reload, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveShopReload", "EnterShopSelect");
		Build.Widget(reload, "Anchor_Left/Laser");
		Build.SpriteLabel(reload, "Anchor_Center/Cost_Laser", "");
		Build.Button(reload, "Anchor_Right/Button_BuyLaser", ui, "Chime", "BuyAmmo_Laser");

		Transform select = Build.Node(panel, "SelectSuper").transform;
		Build.Widget(select, "Anchor_TopLeft/Title_Supers");
		Build.Button(select, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveSupers", "EnterMain");
		Build.LabelButton(select, "Anchor_BottomRight/Button_GetMore", "", ui, "Chime", "EnterShopFromSupers");
		Build.Button(select, "Anchor_BottomRight/Button_Continue", ui, "Chime", "PlayWaves");
		Build.Button(select, "Anchor_Center/Button_Laser", ui, "Chime", "SelectLaser");
		// The locked laser button and the Max/Bought buttons below send only Chime.
		Build.Button(select, "Anchor_Center/Button_Laser_Locked", ui, "Chime");

		Transform premium = Build.Node(panel, "ShopPremium").transform;
		Build.Widget(premium, "Anchor_TopLeft/Title_Premium");
		Build.Button(premium, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveShopPremium", "EnterShopSelect");
		// Hides the premium details instead of leaving the screen.
		Build.Button(premium, "Anchor_BottomLeft/Button_Back_Details", ui, "Chime", "HidePremiumDetails");
		PremiumItem(premium, "AutoReloadSupers", ui, "ShowDetailsAutoReload");
		PremiumItem(premium, "CoinMultiplier", ui, "ShowDetailsCoinMultiplier");
		PremiumItem(premium, "KingOfTheSevenSeas", ui, "ShowDetailsKingSevenSeas");
		PremiumItem(premium, "MaximumJohnny", ui, "ShowDetailsMaximumJohnny");
		PremiumItem(premium, "MaximumSupers", ui, "ShowDetailsMaximumSupers");
		Build.Button(premium, "Anchor_Right/UpgradePack", ui, "Chime", "ShowDetailsUpgradePack");
		Build.Widget(premium, "Anchor_Right/SpeechBubble");
		Build.Button(premium, "Anchor_Right/Button_Yes", ui, "Chime", "BuyPremium");
		// Seven description widgets: one for each of the six premium items plus "WhatDoYouThink".
		foreach (string description in new[] { "AutoReload", "CoinMultiplier", "KingOfTheSevenSeas", "MaximumJohnny", "MaximumSupers", "UpgradePack", "WhatDoYouThink" })
		{
			Build.Widget(premium, "Anchor_Right/Descriptions/" + description);
		}
		Build.Widget(premium, "Anchor_Bottom/Alicia");

		Transform johnny = Build.Node(panel, "ShopJohnny").transform;
		Build.Widget(johnny, "Anchor_TopLeft/Title_Johnny");
		Build.Button(johnny, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveShopJohnny", "EnterShopSelect");
		Build.Widget(johnny, "Anchor_BottomRight/Info");
		Build.SpriteLabel(johnny, "Anchor_Left/IconSprite_Health", "");
		// The bar's WavesUIBlocks is told which upgrade it shows through its block type.
		Blocks(johnny, "Anchor_Left/Health_UpgradeBar", WavesUIBlocks.BLOCK_TYPE.UPGRADE_JOHNNY_HEARTS);
		Build.SpriteLabel(johnny, "Anchor_Left/IconSprite_AmmoCase", "");
		Blocks(johnny, "Anchor_Left/AmmoCase_UpgradeBar", WavesUIBlocks.BLOCK_TYPE.UPGRADE_JOHNNY_CASE);
		Build.SpriteLabel(johnny, "Anchor_Center/Cost_Health", "");
		Build.SpriteLabel(johnny, "Anchor_Center/Cost_AmmoCase", "");
		Build.Button(johnny, "Anchor_Right/Button_BuyHealth", ui, "Chime", "BuyUpgrade_Heart");
		Build.Button(johnny, "Anchor_Right/Button_MaxHealth", ui, "Chime");
		Build.Button(johnny, "Anchor_Right/Button_BuyAmmoCase", ui, "Chime", "BuyUpgrade_AmmoBox");
		Build.Button(johnny, "Anchor_Right/Button_MaxAmmoCase", ui, "Chime");

		Transform supers = Build.Node(panel, "ShopSupers").transform;
		Build.Widget(supers, "Anchor_TopLeft/Title_Supers");
		Build.Button(supers, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveShopSupers", "EnterShopSelect");
		Build.Widget(supers, "Anchor_BottomRight/Info");
		Build.Widget(supers, "Anchor_Left/Laser");
		Build.SpriteLabel(supers, "Anchor_Center/Cost_Laser", "");
		Build.Button(supers, "Anchor_Right/Button_BuyLaser", ui, "Chime", "BuySuper_Laser");
		Build.Button(supers, "Anchor_Right/Button_BoughtLaser", ui, "Chime");

		Transform coins = Build.Node(panel, "ShopCoins").transform;
		Build.Widget(coins, "Anchor_TopLeft/Title_Coins");
		Build.Button(coins, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveShopCoins", "EnterShopSelect");
		Build.Widget(coins, "Anchor_BottomRight/Info");
		string[] packs = { "Handful", "Bucket", "Chest", "Boatload" };
		for (int i = 0; i < packs.Length; i++)
		{
			// Packs are numbered from one in the message. i = 0 (Handful) sends BuyCoinPack1, and
			// i = 3 (Boatload) sends BuyCoinPack4.
			Build.SpriteLabel(coins, "Anchor_Left/" + packs[i], "[VALUE] COINS");
			Build.Widget(coins, "Anchor_Center/Cost_" + packs[i]);
			Build.Button(coins, "Anchor_Right/Button_Buy" + packs[i], ui, "Chime", "BuyCoinPack" + (i + 1));
		}

		Transform shop = Build.Node(panel, "ShopSelect").transform;
		Build.Widget(shop, "Anchor_TopLeft/Title_Shop");
		Build.Button(shop, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveShopSelect", "EnterMain");
		Build.Button(shop, "Anchor_Center/Button_GetCoins", ui, "Chime", "LeaveShopSelect", "EnterShopCoins");
		Build.Button(shop, "Anchor_Center/Button_PremiumItems", ui, "Chime", "LeaveShopSelect", "EnterShopPremium");
		Build.Button(shop, "Anchor_Center/Button_ReloadSupers", ui, "Chime", "LeaveShopSelect", "EnterShopReload");
		Build.Button(shop, "Anchor_Center/Button_SuperMoves", ui, "Chime", "LeaveShopSelect", "EnterShopSupers");
		Build.Button(shop, "Anchor_Center/Button_UpgradeJohnny", ui, "Chime", "LeaveShopSelect", "EnterShopJohnny");
		// The Upgrade Supers button sends EnterUpgradeLaser.
		Build.Button(shop, "Anchor_Center/Button_UpgradeSupers", ui, "Chime", "LeaveShopSelect", "EnterUpgradeLaser");

		Transform laser = Build.Node(panel, "ShopLaserGun").transform;
		Build.Widget(laser, "Anchor_TopLeft/Title_LaserGun");
		Build.Button(laser, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveUpgradeLaser", "EnterShopSelect");
		Build.Widget(laser, "Anchor_BottomRight/Info");
		Build.Widget(laser, "Anchor_Left/Size");
		Blocks(laser, "Anchor_Left/Size_UpgradeBar", WavesUIBlocks.BLOCK_TYPE.UPGRADE_LASER_SIZE);
		Build.Widget(laser, "Anchor_Left/Duration");
		Blocks(laser, "Anchor_Left/Duration_UpgradeBar", WavesUIBlocks.BLOCK_TYPE.UPGRADE_LASER_DURATION);
		Build.SpriteLabel(laser, "Anchor_Center/Cost_Size", "");
		Build.SpriteLabel(laser, "Anchor_Center/Cost_Duration", "");
		Build.Button(laser, "Anchor_Right/Button_BuySize", ui, "Chime", "BuyUpgrade_LaserSize");
		Build.Button(laser, "Anchor_Right/Button_MaxSize", ui, "Chime");
		Build.Button(laser, "Anchor_Right/Button_BuyDuration", ui, "Chime", "BuyUpgrade_LaserDuration");
		Build.Button(laser, "Anchor_Right/Button_MaxDuration", ui, "Chime");
	}

	// A premium item's button, which slides aside (its tween) when the details show.
	static void PremiumItem(Transform premium, string name, GameObject ui, string function)
	{
		// The button is built with its message first. Its local position is then read once, so the
		// tween runs from that position to 400 units right over 0.25 s. If the button is moved
		// later, the tween keeps the old endpoints.
		GameObject item = Build.Button(premium, "Anchor_Right/" + name, ui, "Chime", function);
		TweenPosition tween = Build.Tween<TweenPosition>(item, 0.25f);
		tween.from = item.transform.localPosition;
		tween.to = item.transform.localPosition + new Vector3(400.0f, 0.0f, 0.0f);
	}

	// An upgrade bar: seven empty and seven full blocks.
	static void Blocks(Transform parent, string path, WavesUIBlocks.BLOCK_TYPE type)
	{
		GameObject bar = Build.Node(parent, path);
		// Seven block slots. Block0 to Block6 are built under Empty and again under Full.
		for (int i = 0; i < 7; i++)
		{
			Build.Sprite(Build.Node(bar, "Empty/Block" + i), "block_empty");
			Build.Sprite(Build.Node(bar, "Full/Block" + i), "block_full");
		}
		bar.Add<WavesUIBlocks>(b => b.block_type = type);
	}

	static void About(GameObject ui, Transform panel)
	{
		Transform about = Build.Node(panel, "About").transform;
		Build.Widget(about, "Anchor_TopLeft/Title_SuperWavesLogo");
		Build.Button(about, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveAbout", "EnterMain");
		// Each action button chimes and then sends its own menu method. Tips also leaves About.
		Build.Button(about, "Anchor_Center/Button_GetGames", ui, "Chime", "GetGames");
		Build.Button(about, "Anchor_Center/Button_FanPage", ui, "Chime", "FanPage");
		Build.Button(about, "Anchor_Center/Button_Video", ui, "Chime", "Video");
		Build.Button(about, "Anchor_Center/Button_Tips", ui, "Chime", "LeaveAbout", "EnterTips");
		Build.Button(about, "Anchor_Center/Button_Like", ui, "Chime", "FacebookPostWall");
		Build.Button(about, "Anchor_Center/Button_Plus", ui, "Chime", "GooglePlus");

		// The tips screen has the same four section names as the loading screen (Common,
		// Tips_Carolina, Tips_Johnny, Tips_Mines), with Back and Next on top.
		Transform tips = Build.Node(panel, "Tips").transform;
		Build.Widget(tips, "Common");
		Build.Widget(tips, "Tips_Carolina");
		Build.Widget(tips, "Tips_Johnny");
		Build.Widget(tips, "Tips_Mines");
		Build.Button(tips, "CommonButtons/Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveTips", "EnterAbout");
		Build.Button(tips, "CommonButtons/Anchor_Top/Button_Next", ui, "Chime", "NextTip");
	}
}
