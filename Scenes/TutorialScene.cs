// The tutorial overlay ("Tutorial"): UITutorial (FETutorial), Alicia's speech, the continue button whose message the
// tutorial rewires at each step, the input blocker and the helper arrows.
using UnityEngine;

public static class TutorialScene
{
	public static void Create()
	{
		GameObject cam = Build.UIRoot("UITutorial");
		// Above the menu's and the game's UI cameras: while the blocker is on, only Alicia's own buttons take a touch.
		cam.GetComponent<Camera>().depth = 1.0f;
		GameObject tutorial = cam.transform.parent.gameObject;
		Transform panel = Build.Node(cam, "Panel_Tutorial").Add<UIPanel>().transform;

		Build.Widget(panel, "Anchor_Center/Background");
		Build.Widget(panel, "Anchor_Center/SpeechBubble");
		Build.TextLabel(panel, "Anchor_Center/SpeechText", "");
		Build.Box(Build.Node(panel, "Anchor_Center/Blocker"), 800.0f, 480.0f);
		GameObject next = Build.Button(panel, "Anchor_Center/Button_Continue", tutorial, "");
		GameObject icon = Build.Node(next, "Icon");
		Build.Sprite(icon, "continue_icon");
		TweenColor color = Build.Tween<TweenColor>(icon, 0.5f);
		color.style = UITweener.Style.PingPong;
		color.from = new Color(1.0f, 1.0f, 1.0f, 0.3f);
		TweenPosition position = Build.Tween<TweenPosition>(icon, 0.5f);
		position.style = UITweener.Style.PingPong;
		position.to = new Vector3(10.0f, 0.0f, 0.0f);
		Build.Widget(panel, "Anchor_Bottom/Alicia");

		Build.Button(panel, "Anchor_BottomRight/HelperArrow_Shop", tutorial, "");
		Build.Widget(panel, "Anchor_BottomRight/HelperArrow_Ammo");
		Build.Button(panel, "Anchor_Right/HelperArrow_Collection", tutorial, "ShopSell");
		Build.Button(panel, "Anchor_Right/HelperArrow_Heart", tutorial, "TutorialHeartsUpgrade");
		Build.Button(panel, "Anchor_Right/HelperArrow_AmmoCase", tutorial, "TutorialAmmoCaseUpgrade");
		Build.Button(panel, "Anchor_Center/HelperArrow_Banana", tutorial, "TutorialSellArrowSellOne");
		Build.Button(panel, "Anchor_Left/HelperArrow_SellOne", tutorial, "TutorialSellArrowSellTwo");
		Build.Button(panel, "Anchor_Center/HelperArrow_SellTwo", tutorial, "TutorialSellKeepItUp");

		tutorial.Add<FETutorial>();
	}
}
