// The game scene's interface ("UIGame", FE): letterbox, HUD (controls, ammo pips, pause, coins, shark meter, hearts,
// combo counter, callouts, shark arrow, chest arrow, bonus banner), the pause and confirmation panels and the game-over
// panel (DeathScreen), wired to FE and DeathScreen as the editor's UIButtonMessages were.
using UnityEngine;

public static class GameUI
{
	/// <summary>
	/// White at alpha 0. The callout text, helper arrow and banner start at this colour and their
	/// fade tweens begin from it, so the session's show command counts them as not on screen until
	/// they fade in.
	/// </summary>
	static readonly Color Clear = new Color(1.0f, 1.0f, 1.0f, 0.0f);

	public static void Create()
	{
		// Build.UIRoot returns the camera node, and its parent is the root object that receives
		// the button messages and holds FE.
		GameObject cam = Build.UIRoot("UIGame");
		GameObject ui = cam.transform.parent.gameObject;
		ui.tag = "UI";

		Transform letterbox = Build.Node(cam, "Panel_Letterbox").Add<UIPanel>().transform;
		Build.Widget(letterbox, "Anchor_Top/LetterboxTop");
		Build.Widget(letterbox, "Anchor_Bottom/LetterboxBottom");
		Build.Widget(letterbox, "Anchor_Center/Background");
		Build.Widget(letterbox, "Anchor_Center/DeathSkullScale/DeathSkull");

		Hud(ui, Build.Node(cam, "Panel_HUD").Add<UIPanel>().transform);
		Paused(ui, Build.Node(cam, "Panel_Paused").Add<UIPanel>().transform);
		GameOver(ui, Build.Node(cam, "Panel_GameOver").Add<UIPanel>().transform);

		Transform restart = Build.Node(cam, "Panel_ConfirmRestart").Add<UIPanel>().transform;
		Build.Widget(restart, "Anchor_TopLeft/Title_Restart");
		Build.Button(restart, "Anchor_Right/Button_OhImSure", ui, "Chime", "LeaveConfirmRestart", "InputControl_Restart");
		Build.Button(restart, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveConfirmRestart", "EnterPaused");
		Transform main = Build.Node(cam, "Panel_ConfirmMain").Add<UIPanel>().transform;
		Build.Widget(main, "Anchor_TopLeft/Title_MainMenu");
		Build.Button(main, "Anchor_Right/Button_OhImSure", ui, "Chime", "LeaveConfirmMain", "InputControl_MainMenu");
		Build.Button(main, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeaveConfirmMain", "EnterPaused");

		// Added last, after every panel and button under ui already exists.
		ui.Add<FE>();
	}

	// A control held down: one message when pressed, another when released.
	static void Control(Transform parent, string path, GameObject ui, string press, string release = null)
	{
		// Used for inputs that must know when the finger lifts; without a release message the
		// control reacts only to the press, as Attack does.
		GameObject button = Build.Button(parent, path, ui);
		button.Send(UIButtonMessage.Trigger.OnPress, ui, press);
		if (release != null)
		{
			button.Send(UIButtonMessage.Trigger.OnRelease, ui, release);
		}
	}

	static void Hud(GameObject ui, Transform hud)
	{
		// The normal and the Big sets get the same messages, so whichever set is shown drives the
		// same inputs.
		foreach (string size in new[] { "", "Big" })
		{
			Control(hud, "Controls_BottomLeft/ControlButton" + size + "_Left", ui, "InputControl_Left", "InputControl_LeftRelease");
			Control(hud, "Controls_BottomLeft/ControlButton" + size + "_Right", ui, "InputControl_Right", "InputControl_RightRelease");
			Control(hud, "Controls_BottomRight/ControlButton" + size + "_Attack", ui, "InputControl_Attack");
			Control(hud, "Controls_BottomRight/ControlButton" + size + "_Jump", ui, "InputControl_Jump", "InputControl_JumpRelease");
			// Built as a plain button rather than a held control, unlike the four controls above.
			Build.Button(hud, "Controls_Left/ControlButton" + size + "_Super", ui, "InputControl_Laser");
		}
		// One pip per possible round, with seven as the largest ammo case.
		for (int i = 1; i <= 7; i++)
		{
			Build.Widget(hud, "Controls_Left/SuperAmmo/Ammo" + i);
		}
		Build.Button(hud, "Controls_TopRight/Button_Pause", ui, "Chime", "InputControl_Pause", "EnterPaused");

		GameObject coins = Build.Node(hud, "Controls_TopRight/Coin_Counter");
		foreach (string part in new[] { "Digit_0", "Digit_1", "Digit_2", "Digit_3", "Coin", "x" })
		{
			// Every digit starts on the zero sprite.
			Build.Sprite(Build.Node(coins, part), part == "Coin" ? "coin_counter.coin" : part == "x" ? "coin_counter.x" : "coin_counter.0");
		}
		coins.Add<WavesUICoinCounter>();

		GameObject meter = Build.Node(hud, "Controls_Top/SharkMeter");
		Build.Sprite(meter, "shark_meter");
		Build.Box(meter, 300.0f, 60.0f);
		// The head sits at +120 and the fin at -120, inside the meter's 300 by 60 box.
		GameObject head = Build.Node(meter, "GuyHead").At(120.0f, 0.0f, 0.0f);
		foreach (string face in new[] { "GuyHead_idle", "GuyHead_alert", "GuyHead_danger" })
		{
			Build.Sprite(Build.Node(head, face), face);
		}
		Build.Sprite(Build.Node(meter, "SharkFin").At(-120.0f, 0.0f, 0.0f), "shark_fin");
		Build.Sprite(Build.Node(meter, "MeterBarGlow"), "meter_bar_glow");
		// The meter's colours for safe, caution and danger are set as the component is added.
		meter.Add<SharkMeter>(s => { s.greenColor = new Color(0.0f, 1.0f, 0.0f, 1.0f); s.cautionColor = new Color(1.0f, 0.9f, 0.0f, 1.0f); s.redColor = new Color(1.0f, 0.0f, 0.0f, 1.0f); });
		meter.Add<WavesUISharkMeter>();

		GameObject hearts = Build.Node(hud, "Controls_TopLeft/Hearts");
		for (int i = 0; i < 7; i++)
		{
			// Seven hearts 40 units apart, so the last one sits at x 240, each with its own
			// ping-pong scale tween of 0.5 seconds.
			GameObject heart = Build.Node(hearts, "Heart_" + i).At(40.0f * i, 0.0f, 0.0f);
			Build.Tween<TweenScale>(heart, 0.5f, true).style = UITweener.Style.PingPong;
			Build.Sprite(Build.Node(heart, "Sprite"), "heart");
		}
		hearts.Add<WavesUIHearts>();

		GameObject combo = Build.Node(hud, "Anchor_Left/ComboCounter");
		foreach (string digit in new[] { "Ones", "Tens", "Hundreds" })
		{
			// The combo digits and texts start disabled, so the counter shows nothing until they
			// are enabled.
			Build.Sprite(Build.Node(combo, "NumbersTweener/" + digit), "combo_counter.0").enabled = false;
		}
		Build.Sprite(Build.Node(combo, "TextTweener/Text_Hit"), "Text_Hit").enabled = false;
		Build.Sprite(Build.Node(combo, "TextTweener/Text_Combo"), "Text_Combo").enabled = false;
		combo.Add<ComboManager>();

		GameObject callout = Build.Node(hud, "Anchor_Right/ReceivedCalloutTweener");
		// The callout slides in from 300 units to the right while its colour node fades up from
		// Clear.
		Build.Tween<TweenPosition>(callout, 0.5f).from = new Vector3(300.0f, 0.0f, 0.0f);
		GameObject calloutColor = Build.Node(callout, "Color");
		Build.Tween<TweenColor>(calloutColor, 0.5f).from = Clear;
		Build.Sprite(Build.Node(calloutColor, "Text"), "ENG_callout_text_treasure").color = Clear;

		GameObject arrow = Build.Node(hud, "Anchor_Right/SharkArrow");
		// Tweens to 20 units left of the arrow's place, over 0.25 seconds.
		Build.Tween<TweenPosition>(arrow, 0.25f).to = new Vector3(-20.0f, 0.0f, 0.0f);
		Build.Sprite(Build.Node(arrow, "SharkArrow"), "shark_arrow");

		GameObject helper = Build.Node(hud, "Anchor_Center/HelperArrow");
		GameObject helperSprite = Build.Node(helper, "Arrow");
		helperSprite.Add<UISlicedSprite>(s => { s.spriteName = "helper_arrow"; s.color = Clear; });
		Build.Tween<TweenColor>(helperSprite, 0.5f).from = Clear;
		helper.Add<HelperArrow>();

		GameObject banner = Build.Node(hud, "Anchor_Center/BonusRoundBanner");
		Build.Sprite(banner, "ENG_bonus_round").color = Clear;
		TweenColor bannerTween = Build.Tween<TweenColor>(banner, 0.5f);
		bannerTween.from = Clear;

		GameObject rock = Build.Node(hud, "Anchor_Center/RockOutTweener");
		// A scale of zero keeps the rock callout invisible until its tween grows it.
		rock.transform.localScale = Vector3.zero;
		Build.Tween<TweenScale>(rock, 0.5f).from = Vector3.zero;
		Build.Sprite(Build.Node(rock, "Text"), "ENG_callout_text_paddleguitar_rockstar");
	}

	static void Paused(GameObject ui, Transform paused)
	{
		Build.Widget(paused, "Anchor_TopLeft/Title_Paused");
		Build.Button(paused, "Anchor_TopRight/Button_Restart", ui, "Chime", "LeavePaused", "EnterConfirmRestart");
		Build.Button(paused, "Anchor_Right/Button_Resume", ui, "Chime", "LeavePaused", "InputControl_Resume");
		Build.Button(paused, "Anchor_BottomLeft/Button_Back", ui, "Chime", "LeavePaused", "EnterConfirmMain");
	}

	static void GameOver(GameObject ui, Transform over)
	{
		// The game-over buttons send their action to this panel, which gets DeathScreen at the
		// end, and send the chime to ui.
		GameObject panel = over.gameObject;
		Build.Widget(over, "Anchor_TopLeft/Title_GameOver");
		Build.Button(over, "Anchor_TopRight/Button_Restart", panel, "Input_Restart").Send(ui, "Chime");
		Build.Button(over, "Anchor_BottomLeft/Button_Back", panel, "Input_MainMenu").Send(ui, "Chime");
		Build.Button(over, "Anchor_BottomRight/Button_Shop", panel, "Input_Store").Send(ui, "Chime");
		Build.Button(over, "Anchor_BottomRight/Button_Heyzap", panel, "Input_HeyZapLeaderboards").Send(ui, "Chime");
		foreach (string text in new[] { "Text_Coins", "Text_Rank", "Text_Score", "Text_Survived" })
		{
			Build.Widget(over, "Anchor_Left/" + text);
		}

		GameObject medals = Build.Node(over, "Anchor_Left/Medals");
		TweenScale medalsTween = Build.Tween<TweenScale>(medals, 0.5f);
		medalsTween.from = Vector3.zero;
		medalsTween.eventReceiver = panel;
		// When the medals finish growing, the tween calls MedalReady on the panel.
		medalsTween.callWhenFinished = "MedalReady";
		GameObject idle = Build.Node(medals, "MedalsIdle");
		TweenScale idleTween = Build.Tween<TweenScale>(idle, 1.0f);
		idleTween.style = UITweener.Style.PingPong;
		idleTween.to = new Vector3(1.1f, 1.1f, 1.0f);
		foreach (string medal in new[] { "Medal_A", "Medal_B", "Medal_C", "Medal_S", "Medal_SS" })
		{
			// All five medals start disabled.
			Build.Node(idle, medal).Add<UISlicedSprite>(s => { s.spriteName = medal; s.enabled = false; });
		}

		GameObject stickies = Build.Node(over, "Anchor_Right/StickyIcons");
		for (int i = 1; i <= 30; i++)
		{
			// The "00" format pads the node names (StickyIcons01 to StickyIcons30), but the sprite
			// names stay unpadded (sticky_icon_1 to sticky_icon_30).
			GameObject icon = Build.Node(stickies, "StickyIcons" + i.ToString("00"));
			Build.Sprite(icon, "sticky_icon_" + i);
			icon.Add<StickyIcon>();
		}
		StickyIconDeathscreenManager icons = stickies.Add<StickyIconDeathscreenManager>();
		GameObject collection = Build.Node(over, "Anchor_Right/Button_Collection");
		Build.Sprite(collection, "Button_Collection");
		Build.Box(collection, 120.0f, 120.0f);
		collection.Send(panel, "Input_Collections").Send(ui, "Chime");
		// The collection button is handed the same icon manager that DeathScreen gets below.
		collection.Add<WavesUIButtonSticky>().Set("_stickyManager", icons);

		Build.TextLabel(over, "Anchor_Right/Label_Coins", "");
		Build.TextLabel(over, "Anchor_Right/Label_Waves", "");
		Build.TextLabel(over, "Anchor_Right/Label_Score", "");
		Build.Widget(over, "Anchor_Right/Text_Items");
		Build.TextLabel(over, "Anchor_Top/Label_Title", "");
		Build.Widget(over, "Anchor_Top/Background");
		Build.Button(over, "Anchor_Center/AdvanceCounters", panel, "SkipItemScroll");
		// An emitter that doesn't emit on its own; the particles it emits live up to 2 seconds.
		Build.Node(over, "Anchor_Center/DeathBubbles").Add<ParticleEmitter>(e => { e.emit = false; e.maxEnergy = 2.0f; });

		panel.Add<DeathScreen>(d => d.stickyIcons = icons);
	}
}
