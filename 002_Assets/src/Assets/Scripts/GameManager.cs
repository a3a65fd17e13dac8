/*
 * Tracks one run's score, coins, kills, waves, days, combo chain and scoreboard counters, and
 * turns them into an end-of-run rank and title. Start finds its scene objects by name and sets
 * isInitialized, which the Initialized coroutine waits on. Restart zeroes the counters and plays
 * the time-of-day animations, so it needs Start to have run. GameUpdateManager calls MyUpdate on
 * alternate frames to pulse the screen flash by shark distance, expire the combo and count day
 * rollovers. Coin and kill totals trigger one-shot heart and mermaid sends, which stay blocked
 * until SetHeartSent or SetMermaidSent clears the flag.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	bool heartSent;
	bool mermaidSent;
	/// <summary>
	/// Float, so IncrementCoins does floating-point remainder math against it; with 100, every
	/// crossing of a multiple of 100 coins requests a heart.
	/// </summary>
	public float heartSendCoinCount = 100;
	/// <summary>
	/// Compared with killCount by remainder; with 25 the mermaid can go out on kill 25, 50, 75 and
	/// so on, but only if mermaidSent is false at that exact kill.
	/// </summary>
	public float mermaidSendKillCount = 25;

	/// <summary>
	/// Holds a coin-threshold crossing that could not be served yet (heart still floating or
	/// already sent), so a later IncrementCoins call can retry it.
	/// </summary>
	bool requestSendHeart;
	float lastHitTime;
	/// <summary>
	/// Seconds allowed between hits before the chain resets.
	/// </summary>
	float comboDuration = 2.0f;
	int hitComboCount;
	
	ScreenFlash flash;
	FloatingHeart floatingHeart;
	
	GameStateManager gameStateManager;
	GameTuning gameTuning;
	SharkMeter sharkMeter;
	ComboManager comboManager;
	StickyManager stickyManager;
	
	Animation sunMoonAnimation;
	Animation todAnimation;
	
	Transform todIndicator;
	
	int myCoins;
	int myDays;
	int myWave;
	int myScore;
	/// <summary>
	/// Floor of the last time-of-day reading; a day is only added when the reading reaches 1 while
	/// this is still 0, so one rollover counts once.
	/// </summary>
	int daySwitch;
	
	GameStateManager.GAME_STATE gameState;
	
	private GUIStyle guiStyles;
	
	float tod;
	
	public int treasuresFound { get { return stickyManager.GetNumStickiesCollected();	} }
	
	int celebration;
	
	int _totalHits;
	public int totalHits { get { return _totalHits; } }
	int longestChain;
	int mermaidMet;
	int mermaidHits;
	int killCount;
	public int totalKills { get { return killCount; } }
	int minesMet;
	int sharkMet;
	int finalRank;
	string finalTitle;
	float totalRockOutTime;
	string causeOfDeath;
	int heartsGrabbed;
	
	float sharkProximity;
	float sharkFinPosX;
	float sharkFullPosX;
	
	/// <summary>
	/// Set at the end of Start; Initialized waits on it.
	/// </summary>
	bool isInitialized;
	
	public void Start()	
	{
		flash = GameObject.Find("Camera").GetComponent<ScreenFlash>();
		floatingHeart = GameObject.Find("FloatingHeart").GetComponent<FloatingHeart>();
		sharkMeter = GameObject.Find("SharkMeter").GetComponent<SharkMeter>();
		sunMoonAnimation = GameObject.Find("TOD_sun_moon").animation;
		todAnimation = GameObject.Find("TOD_Control").animation;
		todIndicator = GameObject.Find("TOD_Indiciator").transform;
		comboManager = GameObject.Find("ComboCounter").GetComponent<ComboManager>();
		stickyManager = GameObject.Find("StickyManager").GetComponent<StickyManager>();
		gameTuning = GameObject.Find("GameTuning").GetComponent<GameTuning>();
		gameStateManager = GameStateManager.instance;
		isInitialized = true;
	}
	
	/// <summary>
	/// Coroutine that yields one frame at a time until Start has run, so callers can wait for the
	/// lookups to exist.
	/// </summary>
	public IEnumerator Initialized()
	{
		while (!isInitialized)
		{
			yield return 0;
		}
	}
	
	public void Restart()
	{
		myCoins = 0;
		// Starts at -1 so the first rollover brings it to 0; GetDays reports negative values as 0.
		myDays = -1;
		myScore = 0;
		daySwitch = 0;
		myWave = 1;
		hitComboCount = 0;
		lastHitTime = 0;
		longestChain = 0;
		totalRockOutTime  = 0;
		_totalHits = 0;
		finalRank = 0;
		mermaidHits = 0;
		mermaidMet = 0;
		minesMet = 0;
		sharkMet = 0;
		killCount = 0;
		heartsGrabbed = 0;
		// This title marks "not yet calculated"; GetTitle only runs CalculateTitle while it holds
		// this value.
		finalTitle = "Johnny Calm";
		heartSent = false;
		mermaidSent = false;
		requestSendHeart = false;
		
		// Uses gameTuning, which Start assigns.
		PlayTodAnimations();
	}

	public void MyUpdate(ref UpdateData updateData) 
	{
		gameState = gameStateManager.currentGameState;
		if (gameState == GameStateManager.GAME_STATE.GAME)
		{
			// update flash speed if shark is close
			sharkProximity = sharkMeter.GetDeltaX();
			// Pulse rate grows with the meter value inside 0.25: 0.1 gives about 0.33, 0.24 about
			// 0.8, and 0.25 or more turns pulsing off.
			if (sharkProximity < 0.25f)	{ flash.SetPulseRate(sharkProximity * 3.33f); }
			else { flash.SetPulseRate(0f);	}
			// disable combo if time runs out
			if (hitComboCount > 0 && lastHitTime + comboDuration < Time.time) 
			{
				hitComboCount = 0;
				comboManager.DisableComboAnim();
			}
			// The indicator's x scale is read as the time-of-day value. Going from 0.98 to 1.02
			// while daySwitch is 0 adds a day; daySwitch then becomes 1, so no further day is
			// added until the value drops below 1 again.
			tod = todIndicator.localScale.x;
			if (tod >= 1.0f && daySwitch == 0) { SetDays(1); }
			daySwitch = Mathf.FloorToInt (tod);
		}
	}
	
	#region KILLS
	
	public void IncrementKills() 
	{
		killCount++;
		// The remainder uses the float field. If the flag is still set on kill 25, the next chance
		// is kill 50.
		if (mermaidSent == false && killCount % mermaidSendKillCount == 0)
		{
			mermaidSent = true;
			stickyManager.SendMermaid();
		}
	}
	
	public void SetMermaidSent(bool val)
	{
		mermaidSent = val;
	}
	#endregion
	
	#region COINS
	public void IncrementCoins(int incrementValue) 
	{
		// Tests whether adding this pickup crosses the next multiple of heartSendCoinCount: with
		// 95 coins and +10, 95 + 10 = 105 ≥ 100 sets the request. Any increment of 100 or more
		// always does.
		if (myCoins % heartSendCoinCount + incrementValue >= heartSendCoinCount) 
			requestSendHeart = true;
		
		myCoins += incrementValue;
		
		if (heartSent == false && requestSendHeart == true)
		{	
			// Returns without clearing requestSendHeart, so the request survives until a pickup
			// arrives while no heart is active.
			if(floatingHeart.GetIsActive() == true)	return;
			requestSendHeart = false;
			heartSent = true;
			floatingHeart.Send();
		}
	}
	
	public void SetHeartSent(bool val)
	{	
		heartSent = val;
	}
	
	public int GetCoins()
	{
		return myCoins;
	}
	#endregion
	
	#region DAYS
	
	/// <summary>
	/// Adds to the day count rather than replacing it.
	/// </summary>
	public void SetDays(int day) { myDays += day; }

	#endregion

	#region WAVES
	public void SetWave(int val) 
	{
		myWave = val;
	}
	
	public void IncrementWave()
	{
		myWave++;
	}
	
	public int GetWave()
	{
		return myWave;
	}
	
	public int GetDays()
	{
		int daysCount = myDays >= 0 ? myDays : 0;
		return daysCount;
	}
	
	public void GetHeart()
	{
		heartsGrabbed++;
	}
	
	public void HeartFullBonus()
	{
		myScore+= 1000000;
	}
	
	public void RockOut()
	{
		myScore += 500;
		// Adds 500 points per call and accumulates the frame's delta time, so totalRockOutTime
		// measures seconds only if this is called once per frame while rocking out.
		totalRockOutTime += Time.deltaTime;
	}
	
	public void SetCauseOfDeath(string cause)
	{
		causeOfDeath = cause;
	}
	
	public string GetCauseOfDeath()
	{
		return causeOfDeath;
	}
	
	#endregion
	
	/// <summary>
	/// Same reset MyUpdate does on timeout, for callers that end a chain directly.
	/// </summary>
	public void DisableCombo()
	{
		if (hitComboCount > 0) 
		{
			hitComboCount = 0;
			comboManager.DisableComboAnim();
		}
	}
	
	#region SCORE
	
	public void SetScore(int score, bool isHit)
	{
		// Uses the combo count from before this hit, so points scale by (1 + combo): 100 points at
		// combo 3 adds 400.
		myScore += score + hitComboCount * score;
		if (isHit)
		{
			_totalHits++;
			// increment or reset combo
			if (lastHitTime + comboDuration > Time.time || hitComboCount == 0) { hitComboCount++; }
			else 
			{
				hitComboCount = 0;
				comboManager.DisableComboAnim();
			}
			// evaluate if longest chain
			if (hitComboCount > longestChain) { longestChain = hitComboCount; }
			// reset combo timer and play anim
			lastHitTime = Time.time;
			// The combo animation starts only from the second chained hit.
			if (hitComboCount > 1) 
			{ 
				comboManager.PlayComboAnim(hitComboCount); 
			}
		}
		
    }
	
	public int GetHitComboCount()
	{
		return hitComboCount;
	}
	
	public int GetScore()
	{
		return myScore;
	}
	#endregion
	
	#region TITLE
	/// <summary>
	/// Rank is the highest band met by either wave or score: wave 4 with 500000 points is rank 2
	/// because the score passes 300000. Only values 0 to 4 are produced.
	/// </summary>
	private void CalculateRank()
	{
		// rank reward
		if (myWave >= 21 || myScore >= 8000000) { finalRank = 4; }
		else if (myWave >= 14 || myScore >= 3000000) { finalRank = 3; } 
		else if (myWave >= 6 || myScore >= 300000) { finalRank = 2; }
		else if (myWave >= 3 || myScore >= 100000) { finalRank = 1; } 
		else { finalRank = 0;	}
	}
	
	public int GetRank()
	{
		// Recomputed on each call from the current wave and score.
		CalculateRank();
		return finalRank;
	}
	
	public string GetTitle()
	{
		// if not yet calculated, calculate
		if (finalTitle == "Johnny Calm")	{ CalculateTitle();	}
		// Falls back to the default if the stored title is an empty string.
		return finalTitle != string.Empty ? finalTitle : "Johnny Calm";
	}
	
	// calculate title
	public void CalculateTitle()
	{
		// Tiers are checked from hardest to easiest, and a lower tier is evaluated only when every
		// tier above it added nothing. The last tier always adds rank titles, and ranks 0 to 4
		// each add at least one, so the list is never empty at the pick.
		List<string> earnedTitles = new List<string>();
		bool empty = true;
		CalculateRank();
		// very high wave reward
		if (myWave >= 12) { 
			earnedTitles.Add("EMPEROR of the SEAS");
		}
		// evaluate mermaid hits
		if (mermaidHits >= 6) { 
			earnedTitles.Add("SIREN SLAYER");
		}
		// evaluate hit total
		if (_totalHits >= 600)	{ 
			earnedTitles.Add("CONVEYOR of the RED TIDE");
		}
		// evaluate coin total
		if (myCoins >= 1000) { 
			earnedTitles.Add("HORNSWAGGLER");
		}
		// evaluate mermaids met
		if (mermaidMet >= 12) { 
			earnedTitles.Add("JOHNNY SUAVE");
		}
		// evaluate total rock out time
		if (totalRockOutTime >= 30f) { 
			earnedTitles.Add("PADDLE SHREDDER");
		}
		empty = earnedTitles.Count <= 0;
		// high wave reward
		if (empty)
		{
			// evaluate mermaid hits
			if (mermaidHits >= 3) { 
				earnedTitles.Add("MERMINATOR");
			}
			// evaluate hit total
			if (_totalHits > 200)	{ 
				earnedTitles.Add("SEAFOOD GLADIATOR");
			}
			// evaluate coin total
			if (myCoins >= 500) { 
				earnedTitles.Add("BOOTY COLLECTOR");
			}
			// evaluate mermaids met
			if (mermaidMet >= 6) { 
				earnedTitles.Add("CASANOVA");
			}
			// evaluate sharks met
			if (sharkMet >= 4) { 
				earnedTitles.Add("PILOT FISH");
			}
			// evaluate mines met
			if (minesMet >= 4) { 
				earnedTitles.Add("MINESWEEPER COOL SHADES");
			}
			// evaluate total rock out time
			if (totalRockOutTime >= 20f) { 
				earnedTitles.Add("CHORD SLAYER");
			}
			// evaluate zero hits at rank 3
			if (_totalHits == 0 && finalRank == 3) {	
				earnedTitles.Add("OCEAN AMBASSADOR");
			}
			// evaluate stickies collected
			int stickyCount = stickyManager.GetNumStickiesCollected();
			if (stickyCount >= 6) { 
				earnedTitles.Add("ITEM CONNOISSEUR");
			}
			// evaluate if longest chain
			if (longestChain >= 40) { 
				earnedTitles.Add("CONDUCTOR of the CHAIN TRAIN");
			}
			// evaluate heart grabs
			if (heartsGrabbed >= 5) { 
				earnedTitles.Add("HEARTMENDER");
			}
			empty = earnedTitles.Count <= 0;
		}
		// mid wave reward
        if (empty)
        {
            // evaluate mermaid hits
            if (mermaidHits >= 2) { 
				earnedTitles.Add("SEA DONKEY TAMER");
			}
            // evaluate hit total
            if (_totalHits >= 60) { 
				earnedTitles.Add("PIRANHA FIGHTER");
			}
            // evaluate coin total
            if (myCoins >= 150) { 
				earnedTitles.Add("COIN PIRATE");
			}
			// evaluate mermaids met
			if (mermaidMet >= 2) { 
				earnedTitles.Add("MERMAID MAGNET");
			}
			// evaluate sharks met
			if (sharkMet >= 2) { 
				earnedTitles.Add("SHARK WEEK JOURNALIST");
			}
			// evaluate mines met
			if (minesMet >= 2) { 
				earnedTitles.Add("MINEFIELD INFILTRATOR");
			}
			// evaluate total rock out time
			if (totalRockOutTime >= 10f) { 
				earnedTitles.Add("STRING SLASHER");
			}
			// evaluate zero hits at rank 2
			if (_totalHits == 0 && finalRank == 2) {	
				earnedTitles.Add("RAINBOW WARRIOR");
			}
			// gather rank reward titles
			if(finalRank >= 2) 
			{
				// Rank titles join the mid tier only from rank 2 upward.
				earnedTitles = GatherRankTitles(earnedTitles);
			}
			empty = earnedTitles.Count <= 0;
        }
		// gather basic titles
		if (empty)
		{
			// evaluate mermaid hits
			if (mermaidHits >= 1) { 
				earnedTitles.Add("MERMAID PICAROON");
			}
            // evaluate hit total
            if (_totalHits >= 30) { 
				earnedTitles.Add("PADDLE WHACKER");
			}
			// evaluate coin total
			if (myCoins >= 40) { 
				earnedTitles.Add("DUFFLE HOARDER");
			}
			// evaluate sharks met
			if (sharkMet >= 1) { 
				earnedTitles.Add("SHARK FIEND");
			}
			// evaluate total rock out time
			if (totalRockOutTime >= 1f) { 
				earnedTitles.Add("FRET STROKER");
			}
			// evaluate zero hits at rank 1
			if (_totalHits == 0 && finalRank == 1) {	
				earnedTitles.Add("PEACEMAKER");
			}
			
			// use cause of death to determine title if exists but score is low
			earnedTitles = GatherCauseOfDeathTitles(earnedTitles);
			
			// gather basic rank titles
			earnedTitles = GatherRankTitles(earnedTitles);
				
		}
		// Picks a random entry. Random.value can be 1.0, so scaling by Count - 0.001 keeps the
		// index below Count: with 3 titles the maximum is floor(2.997) = 2.
		finalTitle = earnedTitles[Mathf.FloorToInt(UnityEngine.Random.value * (earnedTitles.Count - 0.001f))];
		// Mixed-case entries such as "EMPEROR of the SEAS" are stored fully upper-cased.
		finalTitle = finalTitle.ToUpper();
	}
	
	/// <summary>
	/// Recomputes the rank, appends that rank's titles to the passed list itself and returns the
	/// same list.
	/// </summary>
	public List<string> GatherRankTitles(List<string> earnedTitles)
	{
		CalculateRank();
		switch (finalRank)
		{
			// basic rank titles
			case 0: 
				earnedTitles.Add("PLANK WALKER");
				earnedTitles.Add("LANDLUBBER");
				earnedTitles.Add("SWABBER of the POOP DECK");
				earnedTitles.Add("CACKLE FRUIT");
				earnedTitles.Add("WRETCHED DUNGBIE");
				earnedTitles.Add("DRIVELSWIGGER");
				earnedTitles.Add("CAULK TAKER");
				earnedTitles.Add("BEACHED WHALE");
				earnedTitles.Add("SCURVY SEA RAT");
			break;
		
			case 1:
				earnedTitles.Add("CRUSTY CRAB");
				earnedTitles.Add("CUT BAIT");
				earnedTitles.Add("POOL SHARK");
				earnedTitles.Add("SEA DOG");
				earnedTitles.Add("SHIVERER of TIMBERS");
				earnedTitles.Add("POWDER MONKEY");
				earnedTitles.Add("GROG CONNOISSEUR");
				earnedTitles.Add("PROUD OCEAN MONKEY");
			break;
		
			case 2:
				earnedTitles.Add("HELMSMAN");
				earnedTitles.Add("MIDSHIPMAN");
				earnedTitles.Add("KEEPER of the HOGSHEAD");
				earnedTitles.Add("ADEPT SEAMAN");
				earnedTitles.Add("PROUD REEFER");
			break;
		
			case 3:
				earnedTitles.Add("NAVIGATOR of the BRINY");
				earnedTitles.Add("CAPTAIN of the DUTCHMAN");
				earnedTitles.Add("MASTER & COMMANDER");
				earnedTitles.Add("SEA SENOR");
			break;
			
			case 4:
				earnedTitles.Add("EMPEROR of the SEAS");
			break;
		}
		return earnedTitles;
	}
	
	public List<string> GatherCauseOfDeathTitles(List<string> earnedTitles)
	{
		// use cause of death to determine title if exists but score is low
		switch (causeOfDeath)
		{
			case "puffer": 
				earnedTitles.Add("PUFFER PINCUSHION");
				earnedTitles.Add("PUFFER CUDDLER");
				earnedTitles.Add("PUFFER POKER");
				break;
			case "piranha":
				earnedTitles.Add("PIRANHA FEED");
				earnedTitles.Add("FEED GUPPY");
				earnedTitles.Add("PREY of the PACK");
				earnedTitles.Add("SCHOOL PUPIL");
				break;
			case "jelly":
				earnedTitles.Add("JELLY TICKLER");
				earnedTitles.Add("TESLA COIL");
				earnedTitles.Add("BLOOM SWIMMER");
				earnedTitles.Add("LION'S MANE COMBER");
				earnedTitles.Add("NETTLE STROKER");
				earnedTitles.Add("JOHNNY ZAPPA");
				break;
			case "drown":
				earnedTitles.Add("UNDERACHIEVING WATER BREATHER");
				earnedTitles.Add("SEEKER of WATER WINGS");
				earnedTitles.Add("UNDERWATER SNOOZER");
				earnedTitles.Add("DAVY JONES' PAGE BOY");
				break;
			case "mine":
				earnedTitles.Add("BOMB SQUAD DROP-OUT");
				earnedTitles.Add("LATE DIFFUSER");
				break;
			case "shark":
				earnedTitles.Add("SHARK BAIT");
				earnedTitles.Add("JAW BREAKER");
				earnedTitles.Add("CHUM CHOW");
				break;
			case "tentacle":
				earnedTitles.Add("TENTACLE TICKLER");
				earnedTitles.Add("EXPLORER of the ABYSS");
				earnedTitles.Add("BOTTOM DWELLER");
				earnedTitles.Add("SACRIFICE to the KRAKEN");
				earnedTitles.Add("PREY of the TIDEMAKER");
				break;
		}
		return earnedTitles;
	}
	#endregion
	
	#region SCOREBOARD STATS
	public void HitMermaid()
	{
		mermaidHits++;
	}
	
	public void MetMermaid()
	{
		mermaidMet++;
	}
	public void MetShark()
	{
		sharkMet++;
	}
	
	public void MetMines()
	{
		minesMet++;
	}
	
	/// <summary>
	/// Returns the same value as GetCoins.
	/// </summary>
	public int GetCoinCount() { return myCoins; }
	#endregion
	
	#region TOD animations
	public void PlayTodAnimations()
	{
		// use tuning variables to speed up
		float finalSpeed = 1 / gameTuning.todCycleMultipier;
		// Both clips use the same name and speed, so the indicator and the sun-moon visuals stay
		// in step.
		todAnimation["Take 001"].speed = finalSpeed;
		sunMoonAnimation["Take 001"].speed = finalSpeed;
		todAnimation.Play();
		sunMoonAnimation.Play();
	}
	
	public void PauseTodAnimations()
	{
		// Sets speed to 0 instead of stopping, so ResumeTodAnimations continues from the same
		// point.
		todAnimation["Take 001"].speed = 0;
		sunMoonAnimation["Take 001"].speed = 0;
	}
	
	public void ResumeTodAnimations()
	{
		// use tuning variables to speed up
		float finalSpeed = 1 / gameTuning.todCycleMultipier;
		todAnimation["Take 001"].speed = finalSpeed;
		sunMoonAnimation["Take 001"].speed = finalSpeed;
	}
	
	public void ResetTodAnimations()
	{
		// Rewinds both clips to their start without changing their speed.
		todAnimation.Rewind();
		sunMoonAnimation.Rewind();
	}

	#endregion
	
	public void LateUpdate()
	{
		DebugPrint.AddText("Kill Count: " + killCount);
	}

	public int GetLongestChain()
	{
		return longestChain;
	}
}
