/*
 * Shows a rising, fading banner each time the game manager's wave count moves past the last wave
 * shown. The number is drawn as up to three digit sprites, and a second "survive" banner with no
 * digits can be triggered from outside. The fade is driven by MyUpdate, which other code must call
 * every frame; outside the GAME state every sprite is hidden. Awake caches the child sprites, and
 * Start links the managers and resets the counters. PlayDigits, ShowSurvivePlank and ShowDaysPlank
 * each reset the shared alpha, direction, hold timer or height that MyUpdate then advances.
 */
using UnityEngine;
using System.Collections;

public class Days : MonoBehaviour {
	
	/// <summary>
	/// Alpha change per second in both directions. holdTime is compared with a timer that grows at
	/// twice real time, so the full-alpha hold lasts about half of holdTime in seconds. riseRate is
	/// upward local units per second while a banner shows.
	/// </summary>
	public float fadeRate;
	public float holdTime;
	public float riseRate;
	
	private Transform myTransform;
	
	private UISprite plankWaveSprite;
	private UISprite plankSurviveSprite;

	private UISprite onesSprite;
	private Transform onesTransform;
	
	private UISprite tensSprite;
	private Transform tensTransform;
	
	private UISprite hundredsSprite;
	private Transform hundredsTransform;
	
	private GameManager gameManager;
	private GameStateManager gameStateManager;
	
	/// <summary>
	/// Shared fade level from 0 to 1, written each frame to whichever banner is enabled.
	/// </summary>
	private float alpha = 0.0f;
	private bool forwardDirection = true;
	private float myTime;
	private int nextWaveLevel;
	private int numWaves;
	
	private string string_waveplank = "wave_plank.";
	/// <summary>
	/// Local position captured in Awake; every new banner snaps back to this height before it rises
	/// again.
	/// </summary>
	private Vector3 startPosition;
	/// <summary>
	/// Horizontal step between digit sprites, in local units.
	/// </summary>
	private float daysNumberSpacing = 30;
	
	public void Awake() {
		myTransform = transform;
		
		alpha = 0.0f;
		forwardDirection = true;
		startPosition = myTransform.localPosition;
		
		plankWaveSprite = myTransform.FindChild("Plank_Wave").GetComponent<UISprite>();
		plankSurviveSprite = myTransform.FindChild("Plank_Survive").GetComponent<UISprite>();

		onesTransform = myTransform.FindChild("Ones");
		onesSprite = onesTransform.GetComponent<UISprite>();


		tensTransform = myTransform.FindChild("Tens");
		tensSprite = tensTransform.GetComponent<UISprite>();



		hundredsTransform = myTransform.FindChild("Hundreds");
		hundredsSprite = hundredsTransform.GetComponent<UISprite>();

		
		PlayDigits();
	}

	public void Start() {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameStateManager = GameStateManager.instance;
		
		Restart();
	}
	
	public void Restart() {
		
		myTime = 0.0f;
		// Wave 1 never gets a banner, because one appears only once the wave count is strictly
		// above this value.
		nextWaveLevel = 1;
		numWaves = 1;
	} 
	
	public void MyUpdate() {
		
		if(gameStateManager != null && gameStateManager.currentGameState == GameStateManager.GAME_STATE.GAME) {
			
			bool showingPlank = false;
			Vector3 pos;
			Color color;
			
			if(plankWaveSprite.enabled == true) {
				showingPlank = true;
				
				pos = myTransform.localPosition;
				pos.y += riseRate * Time.smoothDeltaTime;
				myTransform.localPosition = pos;
				
				color = plankWaveSprite.color;
				color.a = alpha;
				plankWaveSprite.color = color;	
				
				// The digits reuse the ones sprite's colour with only alpha changed, so all three
				// digits fade in step with the plank.
				color = onesSprite.color;
				color.a = alpha;
				onesSprite.color = color;
				tensSprite.color = color;
				hundredsSprite.color = color;
				
			}

			// The survive banner rises and fades the same way, but its digits are hidden, so only
			// the plank's alpha is set.
			if(plankSurviveSprite.enabled == true) {
				
				showingPlank = true;
				
				pos = myTransform.localPosition;
				pos.y += riseRate * Time.smoothDeltaTime;
				myTransform.localPosition = pos;
				
				color = plankSurviveSprite.color;
				color.a = alpha;
				plankSurviveSprite.color = color;	
				
			}
			
			if(showingPlank) {	
				if(forwardDirection) {
					alpha += fadeRate * Time.smoothDeltaTime;
					// At full alpha the hold timer advances by twice deltaTime per frame. The
					// check comes before the increment, so the fade-out starts on the first
					// clamped frame after the timer has passed holdTime.
					if(alpha > 1.0f) {
						
						if(myTime > holdTime) {
							forwardDirection = false;
						}
						myTime += Time.deltaTime * 2.0f;
						alpha = 1.0f;
						
					}
				} else {
					
					if(alpha > 0.0f) {
						alpha -= fadeRate * Time.smoothDeltaTime;
					} else {
						// Hiding everything ends the cycle: on the next frame showingPlank is
						// false and the wave check runs again.
						plankWaveSprite.enabled = false;
						plankSurviveSprite.enabled = false;
						
						onesSprite.enabled = false;
						tensSprite.enabled = false;
						hundredsSprite.enabled = false;
						

					}
				}
				
			} else {
				
				// Example: with nextWaveLevel 1, a wave of 2 shows "2" and raises nextWaveLevel to
				// 2, so the next banner waits for a wave above 2. All three digits are enabled
				// first because PlayDigits can only hide leading zeros, never show a digit.
				if(gameManager.GetWave() > nextWaveLevel) {
					plankWaveSprite.enabled = true;
					plankSurviveSprite.enabled = false;
					
					onesSprite.enabled = true;
					tensSprite.enabled = true;
					hundredsSprite.enabled = true;
					
					numWaves = Mathf.FloorToInt(gameManager.GetWave());
					nextWaveLevel = numWaves;
					
					pos = myTransform.localPosition;
					pos.y = startPosition.y;
					myTransform.localPosition = pos;
					
					PlayDigits();
					forwardDirection = true;
					myTime = 0.0f;
				}
				
			}
			
		} else {
			
			plankWaveSprite.enabled = false;
			plankSurviveSprite.enabled = false;
			
			onesSprite.enabled = false;
			tensSprite.enabled = false;
			hundredsSprite.enabled = false;
			
		}
		
	}
	
	
	/// <summary>
	/// Splits numWaves into decimal digits and picks a sprite per digit; only the last three digits
	/// appear, so 1234 shows as 234. Example 47: ones 7, tens floor(47*0.1)=4, hundreds 0. Each
	/// digit's scale is set to its sprite's outer size, and alpha is reset so the banner fades in
	/// from clear. Awake runs this with numWaves still 0, which shows a lone 0.
	/// </summary>
	public void PlayDigits() {
		alpha = 0;
		
		int ones = numWaves % 10;
		onesSprite.spriteName = string_waveplank + ones.ToString();
		onesTransform.localScale = new Vector3(onesSprite.sprite.outer.width, onesSprite.sprite.outer.height, onesTransform.localScale.z);
		
		int tens = Mathf.FloorToInt((numWaves % 100) * 0.1f);
		tensSprite.spriteName = string_waveplank + tens.ToString();
		tensTransform.localScale = new Vector3(tensSprite.sprite.outer.width, tensSprite.sprite.outer.height, tensTransform.localScale.z);
		
		int hundreds = Mathf.FloorToInt((numWaves % 1000) * 0.01f);
		hundredsSprite.spriteName = string_waveplank + hundreds.ToString();
		hundredsTransform.localScale = new Vector3(hundredsSprite.sprite.outer.width, hundredsSprite.sprite.outer.height, hundredsTransform.localScale.z);

		// The ones digit sits right-most and the others step left by daysNumberSpacing. The start
		// moves left as leading zeros are hidden. For 47 the hundreds are hidden, ones sit at 75,
		// tens at 45 and hundreds at 15.
		float xPos = 100;
		if(hundreds == 0) {
			hundredsSprite.enabled = false;
			xPos = 75;
			if(tens == 0) {
				tensSprite.enabled = false;
				xPos = 60;
			}
		} 

		Vector3 pos = onesTransform.localPosition;
		pos.x = xPos;
		onesTransform.localPosition = pos;

		xPos -= daysNumberSpacing;
		pos = tensTransform.localPosition;
		pos.x = xPos;
		tensTransform.localPosition = pos;

		xPos -= daysNumberSpacing;
		pos = hundredsTransform.localPosition;
		pos.x = xPos;
		hundredsTransform.localPosition = pos;


		
	}
	
	public void ShowSurvivePlank() {
		StartCoroutine(ShowSurvivePlankHelper());
	}
	
	/// <summary>
	/// Waits one second, then swaps to the survive banner with its digits off and restarts the fade
	/// from clear at the starting height. It becomes visible only while MyUpdate runs in the GAME
	/// state.
	/// </summary>
	public IEnumerator ShowSurvivePlankHelper() {
		yield return new WaitForSeconds(1.0f);
		plankWaveSprite.enabled = false;
		plankSurviveSprite.enabled = true;
		
		onesSprite.enabled = false;
		tensSprite.enabled = false;
		hundredsSprite.enabled = false;
		
		Vector3 pos = myTransform.localPosition;
		pos.y = startPosition.y;
		myTransform.localPosition = pos;
		
		forwardDirection = true;
		myTime = 0.0f;
		alpha = 0.0f;
		
	}
	
	/// <summary>
	/// Shows the wave banner with all three digits on without rerunning PlayDigits or resetting
	/// alpha, so the last digit sprites, positions and fade level carry over.
	/// </summary>
	public void ShowDaysPlank() {
		plankWaveSprite.enabled = true;
		plankSurviveSprite.enabled = false;
		
		onesSprite.enabled = true;
		tensSprite.enabled = true;
		hundredsSprite.enabled = true;
		
		Vector3 pos = myTransform.localPosition;
		pos.y = startPosition.y;
		myTransform.localPosition = pos;
		
		forwardDirection = true;
		myTime = 0.0f;
	}
	

}
