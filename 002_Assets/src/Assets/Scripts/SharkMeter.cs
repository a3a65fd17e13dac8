/*
 * Drives the shark-chase meter. On each MyUpdate, the meter works only while the game state is
 * GAME, shark immunity is off, and the meter is both shown and started. In that case deltaX drops
 * by the shark chase speed plus the boat speed, each scaled by smoothDeltaTime. The fin is then
 * placed between the guy head (deltaX 0) and its scene position (deltaX 1). SetDeltaX picks the
 * head sprite, glow colour and pulse rate from deltaX bands, and starts FlashArrow when deltaX
 * first falls below 0.5. Restart refills the meter, but the fin stays still until StartGame or
 * Restart(true) runs.
 */
using UnityEngine;
using System.Collections;

public class SharkMeter : MonoBehaviour {
	public Color cautionColor, greenColor, redColor;

	Transform sharkFin;
	Transform guyHead;
	UISprite guyHeadSprite_idle;
	UISprite guyHeadSprite_alert;
	UISprite guyHeadSprite_danger;

	float sharkFinPositionX;
	float fullPositionX;
	float guyHeadPositionX;
	float deltaX;
	float glowRate;
	float myTime;
	float meterBarGlowAlpha;

	bool pulseForwardDirection;
	bool showSharkMeter;
	bool isStarted;


	Color currentColor;
	Color meterBarGlowColor;

	ScreenFlash flash;
	GameStateManager gameStateManager;
	Boat boat;
	MainGame mainGame;

	UISprite meterBarGlowSprite;

	bool pauseShark;
	bool flashArrow;

	GameObject sharkArrow;
	TweenPosition sharkArrowTween;

	public float arrowMinFlashDelay = 0.25f;
	public float arrowMaxFlashDelay = 2f;

	public void Awake(){
		Transform sharkMeterPanel = transform;
		guyHead = sharkMeterPanel.Find("GuyHead");
		guyHeadSprite_idle = guyHead.FindChild("GuyHead_idle").GetComponent<UISprite>();
		guyHeadSprite_alert = guyHead.FindChild("GuyHead_alert").GetComponent<UISprite>();
		guyHeadSprite_danger = guyHead.FindChild("GuyHead_danger").GetComponent<UISprite>();
		sharkFin = sharkMeterPanel.Find("SharkFin");

		Transform meterBarGlowTransform = sharkMeterPanel.Find("MeterBarGlow");
		meterBarGlowSprite = meterBarGlowTransform.GetComponent<UISprite>();

		// The fin's scene distance from the head becomes the full-meter span.
		fullPositionX = sharkFin.localPosition.x - guyHead.localPosition.x;
		guyHeadPositionX = guyHead.localPosition.x;

		flash = GameObject.Find("Camera").GetComponent<ScreenFlash>();
		gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
		boat = GameObject.Find("Boat").GetComponent<Boat>();
		mainGame = GameObject.Find("MainGame").GetComponent<MainGame>();
		sharkArrow = GameObject.Find("UIGame/UICamera/Panel_HUD/Anchor_Right/SharkArrow/SharkArrow").gameObject;
		sharkArrowTween = sharkArrow.transform.parent.GetComponent<TweenPosition>();
		// The arrow stays hidden until FlashArrow turns it on.
		sharkArrow.active = false;
	}

	public void Start(){
		Restart(false);
	}

	public void Restart(bool started){
		showSharkMeter = true;
		flash.IsSharkEnabled(true);
		deltaX = 1;
		myTime = 0;
		pulseForwardDirection = false;
		glowRate = 1f;

		currentColor = greenColor;

		flashArrow = false;

		isStarted = started;
	}

	public void PauseShark(bool val){
		pauseShark = val;
	}

	public void MyUpdate(){
		// Outside GAME, or during immunity, nothing changes: the fin freezes and flashArrow keeps
		// its last value.
		if(gameStateManager.currentGameState == GameStateManager.GAME_STATE.GAME && !mainGame.sharkImmunity){
			if(showSharkMeter && isStarted){
				UpdateSharkPosition();

				Vector3 localPosition = sharkFin.localPosition;
				// Example: head at -100 and fin at 100 give a span of 200, so deltaX 0.25 places
				// the fin at -50.
				localPosition.x = guyHeadPositionX + (fullPositionX * deltaX);

				sharkFin.localPosition = localPosition;

				meterBarGlowColor = currentColor;
				meterBarGlowAlpha = meterBarGlowColor.a;

				// Alpha ramps across 1/glowRate units of myTime, and myTime runs at twice real
				// time. So each half-pulse lasts 0.5 s at rate 1 and 0.05 s at rate 10 (danger).
				if(pulseForwardDirection){
					meterBarGlowAlpha = MathS.LerpUnclamped(0f, 1f, myTime * glowRate);
				}else{
					meterBarGlowAlpha = MathS.LerpUnclamped(1f, 0f, myTime * glowRate);
				}

				// Past the end of a ramp, the direction flips and the ramp restarts from zero.
				if(myTime * glowRate > 1f){
					pulseForwardDirection = !pulseForwardDirection;
					myTime = 0;
				}

				meterBarGlowColor.a = meterBarGlowAlpha;
				meterBarGlowSprite.color = meterBarGlowColor;
				myTime += Time.deltaTime * 2f;
			}else{
				// A hidden or unstarted meter clears flashArrow, which ends the FlashArrow loop
				// and hides the arrow.
				flashArrow = false;
			}
		}
	}
	public void UpdateSharkPosition(){
		if(pauseShark){
			return;
		}
		// Example: chase speed 2, boat speed 1 and smoothDeltaTime 0.02 remove 0.004 + 0.002 =
		// 0.006 per frame.
		float tempDeltaX = deltaX - mainGame.GetSharkChaseSpeed()*(Time.smoothDeltaTime)*0.1f - boat.GetBoatSpeed()*(Time.smoothDeltaTime)*0.1f;
		SetDeltaX(tempDeltaX);
		// Nothing clamps deltaX at zero, so CaughtByShark is called on every frame it stays at or
		// below zero.
		if( deltaX <= 0){
			boat.CaughtByShark();
		}
	}
	public void SetDeltaX(float val){
		// An overshoot above 1 is cut to 10% of itself times smoothDeltaTime, e.g. 1.5 at 0.02 s
		// becomes 1.001.
		if(val>1f){
			val = 1f + ((val - 1f)*0.1f * Time.smoothDeltaTime);
		}

		// The bands are: above 0.5 gives idle/green/rate 1; (0.25, 0.5] gives alert/caution/3;
		// 0.25 or below gives danger/red/10.
		if(val > 0.5f){
			glowRate = 1f;
			guyHeadSprite_idle.enabled = true;
			guyHeadSprite_alert.enabled = false;
			guyHeadSprite_danger.enabled = false;
			currentColor = greenColor;
		}else if(val > 0.25f){
			guyHeadSprite_idle.enabled = false;
			guyHeadSprite_alert.enabled = true;
			guyHeadSprite_danger.enabled = false;
			glowRate = 3f;
			currentColor = cautionColor;
		}else{
			guyHeadSprite_idle.enabled = false;
			guyHeadSprite_alert.enabled = false;
			guyHeadSprite_danger.enabled = true;
			glowRate = 10f;
			currentColor = redColor;
		}

		bool previousFlashState = flashArrow;
		// At exactly 0.5 the head shows alert, yet the arrow does not flash. The coroutine starts
		// only on the false-to-true change, not on every frame below 0.5.
		flashArrow = showSharkMeter && (val < 0.5f);
		if(!previousFlashState && flashArrow){
			StartCoroutine(FlashArrow());
		}

		deltaX = val;
	}
	public float GetDeltaX(){
		return deltaX;
	}

	public void Show(){
		showSharkMeter = true;
		// The null check lets Show run before Awake has found the camera's ScreenFlash.
		if(flash != null){
			flash.IsSharkEnabled(true);
		}
	}
	public void Hide(){
		showSharkMeter = false;
		if(flash != null){
			flash.IsSharkEnabled(false);
		}
	}

	public IEnumerator FlashArrow(){
		sharkArrow.active = true;
		while(flashArrow){
			// The flash period shortens as the shark closes in: deltaX 0.4 gives max(0.25, 0.8) =
			// 0.8 s, and below 0.125 it floors at 0.25 s.
			sharkArrowTween.duration = Mathf.Max(arrowMinFlashDelay, arrowMaxFlashDelay*deltaX);
			yield return 0;
		}
		sharkArrow.active = false;
	}
	public void StartGame(){
		isStarted = true;
	}
}
