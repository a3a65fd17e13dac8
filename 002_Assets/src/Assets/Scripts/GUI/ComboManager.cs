/*
 * Runs three HUD effects located by fixed object paths in Awake: a combo counter built from up to
 * three digit sprites plus two text sprites, a rising and fading callout on the right anchor, and
 * a scale-in banner in the centre. PlayLifeUp, PlayBonus and PlayMaxBonus restart the same callout
 * coroutine with a different title, while PlayRockBonus and DisableRockOut share the playRockOut
 * flag so a pending banner can be cancelled. HideAll turns all three off at once.
 */
using UnityEngine;
public class ComboManager : MonoBehaviour {

	private Transform comboTransformOnes;
	private Transform comboTransformTens;
	private Transform comboTransformHundreds;

	private UISprite comboDigitOnes;
	private UISprite comboDigitTens;
	private UISprite comboDigitHundreds;
	private UISprite comboTextHit;
	private UISprite comboTextCombo;

	private Transform receivedTransform;
	private TweenColor receivedColorTweener;
	private TweenPosition receivedPosTweener;
	private UISprite receivedSprite;
	private TweenScale rockOutTweener;
	private UISprite rockOutSprite;

	private bool playRockOut;

	private string comboCounterString = "combo_counter";
	private string calloutString = "ENG_callout_text_";
	private string rockOutString = "ENG_callout_text_paddleguitar_";

	public void Awake() {
		// GameObject.Find returns null for a missing path, so these lookups require the HUD
		// hierarchy to exist exactly as written before this Awake runs.
		Transform combo = GameObject.Find("UIGame/UICamera/Panel_HUD/Anchor_Left/ComboCounter").transform;

		// Spites
		Transform numbers = combo.FindChild("NumbersTweener").transform;
		Transform text = combo.FindChild("TextTweener").transform;

		comboTransformOnes = numbers.FindChild("Ones");
		comboTransformTens = numbers.FindChild("Tens");
		comboTransformHundreds = numbers.FindChild("Hundreds");

		comboDigitOnes = comboTransformOnes.GetComponent<UISprite>();
		comboDigitTens = comboTransformTens.GetComponent<UISprite>();
		comboDigitHundreds = comboTransformHundreds.GetComponent<UISprite>();

		comboTextHit = text.FindChild("Text_Hit").GetComponent<UISprite>();
		comboTextCombo = text.FindChild("Text_Combo").GetComponent<UISprite>();

		// Digits and text stay hidden until the first PlayComboAnim call.
		DisableComboAnim();

		// Received Callout
		receivedTransform = GameObject.Find("UIGame/UICamera/Panel_HUD/Anchor_Right/ReceivedCalloutTweener").transform;
		receivedPosTweener = receivedTransform.GetComponent<TweenPosition>();
		receivedColorTweener = receivedTransform.GetComponentInChildren<TweenColor>();
		receivedSprite = receivedColorTweener.GetComponentInChildren<UISprite>();

		// With from and to both fully transparent the callout cannot appear until
		// PlayReceivedCallout raises the alpha of to, and a reverse play always fades it back to
		// transparent.
		receivedColorTweener.duration = 0.2f;
		receivedColorTweener.from = new Color(1f,1f,1f,0f);
		receivedColorTweener.to = new Color(1f,1f,1f,0f);

		// Rock Out
		rockOutTweener = GameObject.Find("UIGame/UICamera/Panel_HUD/Anchor_Center/RockOutTweener").GetComponent<TweenScale>();
		rockOutSprite = rockOutTweener.GetComponentInChildren<UISprite>();

		// Likewise the banner sits at zero scale until PlayRockBonusHelper sets to to one.
		rockOutTweener.duration = 0.25f;
		rockOutTweener.from = Vector3.zero;
		rockOutTweener.to = Vector3.zero;
	}

	public void DisableComboAnim() {
		comboDigitOnes.enabled = false;
		comboDigitTens.enabled = false;
		comboDigitHundreds.enabled = false;
		comboTextHit.enabled = false;
		comboTextCombo.enabled = false;
	}

	public void DisableRockOut() {
		playRockOut = false;
		rockOutTweener.Play(false);
	}

	public void PlayLifeUp() {
		// StopCoroutine with a name only stops coroutines started by that name, which is why the
		// callout is started by string; a new callout therefore cuts off a running one instead of
		// two coroutines moving the same transform.
		StopCoroutine("PlayReceivedCallout");
		StartCoroutine("PlayReceivedCallout", "life_up");
	}

	public System.Collections.IEnumerator PlayReceivedCallout(string title) {
		// The sprite name is the prefix plus the title, so "life_up" selects
		// ENG_callout_text_life_up.
		receivedSprite.spriteName = calloutString + title;
		receivedSprite.MakePixelPerfect();
		receivedTransform.localPosition = Vector3.zero;
		receivedColorTweener.to = new Color(1f,1f,1f,1f);

		receivedPosTweener.Play(true);
		receivedColorTweener.Play(true);

		float startTime = Time.time;
		Vector3 pos = receivedTransform.localPosition;

		// Rises 50 units per second for 1.2 seconds, about 60 units, while the 0.2 second fade-in
		// runs; smoothDeltaTime keeps the speed roughly independent of frame rate.
		while( startTime + 1.2f > Time.time ) {
			pos.y += Time.smoothDeltaTime * 50f;
			receivedTransform.localPosition = pos;

			yield return null;
		}

		receivedColorTweener.Play(false);

		// Play(false) runs the colour tween back toward its transparent from value, and the
		// callout keeps rising until its alpha reaches zero.
		while( receivedSprite.color.a > 0f ) {
			pos.y += Time.smoothDeltaTime * 50f;
			receivedTransform.localPosition = pos;
			
			yield return null;
		}
	}

	public void PlayRockBonus() {
		StartCoroutine(PlayRockBonusHelper());
	}

	public System.Collections.IEnumerator PlayRockBonusHelper() {
		playRockOut = true;
		// DisableRockOut during this wait clears the flag, so the banner never appears.
		yield return new WaitForSeconds(0.8f);

		if( !playRockOut ) {
			yield break;
		}

		RandomizeRockOutBanner();
		rockOutTweener.to = Vector3.one;
		rockOutTweener.Play(true);
	}

	public void RandomizeRockOutBanner() {
		// Integer Random.Range excludes 7, giving one of the seven banners in cases 0 to 6.
		int rand = Random.Range(0,7);
		string banner = string.Empty;

		switch( rand ) {
		case 0:
			banner = "awesome";
			break;
		case 1:
			banner = "cooltune";
			break;
		case 2:
			banner = "jammin";
			break;
		case 3:
			banner = "niceriff";
			break;
		case 4:
			banner = "rockinout";
			break;
		case 5:
			banner = "rockstar";
			break;
		case 6:
			banner = "sweetshred";
			break;
		default:
			banner = "jammin";
			break;
		}

		// For example rand 2 yields sprite ENG_callout_text_paddleguitar_jammin.
		rockOutSprite.spriteName = rockOutString + banner;
		rockOutSprite.MakePixelPerfect();
	}

	public void PlayBonus() {
		StopCoroutine("PlayReceivedCallout");
		StartCoroutine("PlayReceivedCallout", "treasure");
	}

	public void PlayMaxBonus() {
		StopCoroutine("PlayReceivedCallout");
		StartCoroutine("PlayReceivedCallout", "max_bonus");
	}

	public void PlayComboAnim( int num ) {
		Vector3 pos;

		// 1 digit
		if( num < 10 ) {
			pos = comboTransformOnes.localPosition;
			pos.x = 0f;
			comboTransformOnes.localPosition = pos;

			// A single digit is centred at x 0; its name is the prefix, a dot and the digit, so 7
			// gives combo_counter.7.
			comboDigitOnes.spriteName = comboCounterString + "." + num.ToString("n0");
			comboDigitOnes.MakePixelPerfect();

			comboDigitOnes.enabled = true;
			comboDigitTens.enabled = false;
			comboDigitHundreds.enabled = false;
		}
		// 2 digits
		else if( num < 100 ) {
			pos = comboTransformOnes.localPosition;
			// Two digits sit 27.5 units either side of centre, 55 apart. For 47 the ones sprite
			// shows 47 % 10 = 7 and the tens sprite FloorToInt(4.7) = 4.
			pos.x = 27.5f;
			comboTransformOnes.localPosition = pos;

			pos = comboTransformTens.localPosition;
			pos.x = -27.5f;
			comboTransformTens.localPosition = pos;

			comboDigitOnes.spriteName = comboCounterString + "." + (num%10).ToString("n0");
			comboDigitTens.spriteName = comboCounterString + "." + Mathf.FloorToInt( num * 0.1f ).ToString("n0");
			comboDigitOnes.MakePixelPerfect();
			comboDigitTens.MakePixelPerfect();

			comboDigitOnes.enabled = true;
			comboDigitTens.enabled = true;
			comboDigitHundreds.enabled = false;
		}
		// 3 digits
		else if( num < 1000 ) {
			pos = comboTransformOnes.localPosition;
			pos.x = 55f;
			comboTransformOnes.localPosition = pos;

			pos = comboTransformTens.localPosition;
			pos.x = 0f;
			comboTransformTens.localPosition = pos;

			pos = comboTransformHundreds.localPosition;
			pos.x = -55f;
			comboTransformHundreds.localPosition = pos;

			// For 305: ones is 5, tens is FloorToInt(30.5 % 10) = 0, hundreds is FloorToInt(3.05)
			// = 3, laid out at x 55, 0 and -55.
			comboDigitOnes.spriteName = comboCounterString + "." + (num%10).ToString("n0");
			comboDigitTens.spriteName = comboCounterString + "." + Mathf.FloorToInt( num * 0.1f%10 ).ToString("n0");
			comboDigitHundreds.spriteName = comboCounterString + "." + Mathf.FloorToInt( num * 0.01f ).ToString("n0");
			comboDigitOnes.MakePixelPerfect();
			comboDigitTens.MakePixelPerfect();
			comboDigitHundreds.MakePixelPerfect();

			comboDigitOnes.enabled = true;
			comboDigitTens.enabled = true;
			comboDigitHundreds.enabled = true;
		}
		// >999
		else {
			pos = comboTransformOnes.localPosition;
			pos.x = 55f;
			comboTransformOnes.localPosition = pos;
			
			pos = comboTransformTens.localPosition;
			pos.x = 0f;
			comboTransformTens.localPosition = pos;
			
			pos = comboTransformHundreds.localPosition;
			pos.x = -55f;
			comboTransformHundreds.localPosition = pos;

			// Counts above 999 display as 999 in the three-digit layout.
			comboDigitOnes.spriteName = comboCounterString + ".9";
			comboDigitTens.spriteName = comboCounterString + ".9";
			comboDigitHundreds.spriteName = comboCounterString + ".9";
			comboDigitOnes.MakePixelPerfect();
			comboDigitTens.MakePixelPerfect();
			comboDigitHundreds.MakePixelPerfect();
			
			comboDigitOnes.enabled = true;
			comboDigitTens.enabled = true;
			comboDigitHundreds.enabled = true;
		}

		comboTextHit.enabled = true;
		comboTextCombo.enabled = true;
	}

	public void HideAll() {
		// Hides the counter and the banner and fades the callout back to transparent.
		DisableComboAnim();
		DisableRockOut();
		receivedColorTweener.Play(false);
	}
}
