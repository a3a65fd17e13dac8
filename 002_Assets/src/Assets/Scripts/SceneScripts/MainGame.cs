/*
 * Drives wave progression during play. Start finds the scene managers, gives each its value-object
 * tuning list, and calls Restart, which selects the first difficulty and builds its waves and the
 * next difficulty's waves ahead of time. After StartFirstWave, MyUpdate, which another script
 * calls with UpdateData, advances myTime and takes one of four paths: shark chase, reward wave,
 * live tuning override, or normal progression. SetCurrentWaveData pushes a wave to the water, to
 * all six spawn managers and to the camera, and it zeroes myTime, so each wave is timed from its
 * start.
 */
using UnityEngine;

/// <summary>
/// Handles all of the game logic for when the player is in wave mode. 
/// This is where all of the jellyfish, coins, seabrds, sharks, boat damage, etc are managed.
/// </summary>
public class MainGame : MonoBehaviour
{
	// Toggles for debugging
	public bool spawnEnemies = true;
	public bool spawnCoins = true;
	public bool floodBoat = true;
	public bool doDamage = true;

	public bool sharkImmunity;
	public bool useWaveOverride = false;
	public bool infiniteAmmo = false;
	
	GameStateManager gameStateManager;
	CameraLogic cameraControl;
	JellyfishManager jellyfishManager;
	PufferfishManager pufferfishManager;
	SeaMineEnemyManager seaMineEnemyManager;
	GameManager gameManager;
	FE fe;
	PiranhaManager piranhaManager;
	PopCanManager popCanManager;
	SeagullManager seagullManager;
	ChestManager chestManager;
	Water water;
	SharkMeter sharkMeter;
	
	GameTuning gameTuning;
	PhysicalWave constantPhysicalWave;
	WaveDifficulty currentDifficulty;	//Hold onto the current difficulty incase we need to restart or something from the get currentDifficulty method.
	WaveDifficulty nextDifficulty;
	WaveDifficulty rewardWaveDifficulty;
	WaveTuning[] currentWaves;			//List of waves for this difficulty
	WaveTuning[] nextWaves;
	
	 //Current Diff Stuff
	int currentDifficultyIndex;
	int currentWaveIndex;
	WaveTuning overrideWave = null;
	
	Milestone[] milestoneArray;
	int numDays = 0;
	int currentMilestoneIndex = 0;
	int targetMilestoneDays = 0;
		
	/// <summary>
	/// Wave timer. It advances at twice smoothDeltaTime, so a waveDuration of 30 passes in about 15
	/// real seconds.
	/// </summary>
	float myTime = 100;
	/// <summary>
	/// Starts at 1 and grows by 0.1 each time progression runs past the last difficulty. It is
	/// passed to every spawn manager.
	/// </summary>
	float waveDifficultyFactor;
	
	bool isInitialised=false;
	bool isRunning = false;
	
	bool inRewardWave = false;
	public float sharkRewardDistanceMin = 0.5f;
	/// <summary>
	/// The spawn state last pushed to the managers. Because it starts false, an inspector value of
	/// true is applied on the first Update.
	/// </summary>
	bool _spawnEnemies = false;
	
	/// <summary>
	/// Set while the override path runs, so that the next normal update restarts the timer and
	/// clears the override.
	/// </summary>
	bool _previouslyTuning = false;
	
	public void Awake(){
		isInitialised = false;
		// The inspector value is replaced by the saved auto-reload setting or by unlock-all.
		infiniteAmmo = SaveLoadManager.instance.gameData.autoReload || SaveLoadManager.unlockAll;
	}
	
	public void Start()
	{
		cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
		gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
		jellyfishManager = GameObject.Find("JellyfishManager").GetComponent<JellyfishManager>();
		pufferfishManager = GameObject.Find("PufferfishManager").GetComponent<PufferfishManager>();
		piranhaManager = GameObject.Find("PiranhaManager").GetComponent<PiranhaManager>();
		seagullManager = GameObject.Find("SeagullManager").GetComponent<SeagullManager>();
		seaMineEnemyManager = GameObject.Find("SeaMineEnemyManager").GetComponent<SeaMineEnemyManager>();
		water =  GameObject.Find("Water").GetComponent<Water>();
		popCanManager = GameObject.Find("PopCanManager").GetComponent<PopCanManager>();
		chestManager = GameObject.Find("ChestManager").GetComponent<ChestManager>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameTuning = transform.Find("GameTuning").GetComponent<GameTuning>();
		fe = GameObject.Find("UIGame").GetComponent<FE>();
		sharkMeter =  GameObject.Find("SharkMeter").GetComponent<SharkMeter>();
		
		popCanManager.voTuningList = gameTuning.valueObjectTuning.coinVOs.ToArray();
		jellyfishManager.voTuningList = gameTuning.valueObjectTuning.jellyfishVOs.ToArray();
		piranhaManager.voTuningList = gameTuning.valueObjectTuning.piranhaVOs.ToArray();
		pufferfishManager.voTuningList = gameTuning.valueObjectTuning.pufferfishVOs.ToArray();
		seagullManager.voTuningList = gameTuning.valueObjectTuning.seagullVOs.ToArray();
		seaMineEnemyManager.voTuningList = gameTuning.valueObjectTuning.seaMineVOs.ToArray();
		chestManager.voTuningList = gameTuning.valueObjectTuning.chestVOs.ToArray();
		
		// Chests are not spawned on a schedule. The reward wave sends them one at a time.
		chestManager.SetSpawnEnabled(false);
		Restart();
	}
	
	public void Restart()
	{
		inRewardWave = false;
		isInitialised = false;
		water.ResetAmbientTime1();
		water.ResetAmbientTime2();
		myTime = 100;
		numDays = 0;
		
		//Milestone Stuff
		milestoneArray = gameTuning.milestoneArray;
		currentMilestoneIndex=0;
		// Restart needs at least one milestone and one difficulty level.
		targetMilestoneDays = milestoneArray[currentMilestoneIndex].days;
		
		//Set up the Difficulty Stuff
		currentDifficultyIndex = 0;
		currentDifficulty = gameTuning.difficultyLevels[currentDifficultyIndex];
		// With a single difficulty level, the next difficulty is the current one.
		int testNextDifficulty = currentDifficultyIndex+1;
		if ( testNextDifficulty >= gameTuning.difficultyLevels.Count){
			testNextDifficulty = currentDifficultyIndex;
		}
		nextDifficulty = gameTuning.difficultyLevels[testNextDifficulty];
		currentWaveIndex = 0;
		
		currentWaves = gameTuning.BuildWaveForDifficulty(currentDifficulty);
		nextWaves = gameTuning.BuildWaveForDifficulty(nextDifficulty);
		waveDifficultyFactor = 1.0f;
		isInitialised = true;
	}
	public void StartFirstWave()
	{
		isRunning = true;							//Start the update loop logic
		SetCurrentWaveData(currentWaves[currentWaveIndex]);
	}
	
	public void Update()
	{
		if (_spawnEnemies != this.spawnEnemies) {
			_spawnEnemies = spawnEnemies;
			SetEnemySpawn(_spawnEnemies);
		}
	}
	
	/// <summary>
	/// Nothing advances before Restart and StartFirstWave have run, or outside the GAME state.
	/// </summary>
	public void MyUpdate(ref UpdateData updateData)
	{	
		//Only update when needed.
		if (!isInitialised || !isRunning || gameStateManager.currentGameState != GameStateManager.GAME_STATE.GAME)
		return;
		
		myTime += Time.smoothDeltaTime * 2;
		
		// During a shark chase, both waves ramp to scale 0 over 2 seconds using the current wave's
		// other settings. myTime is pinned at 0 so the wave cannot expire, and milestone checks
		// are skipped.
		if (updateData.boatIsSharkChase){
			PhysicalWave target1 = currentWaves[currentWaveIndex].primaryWave;
			PhysicalWave target2 = currentWaves[currentWaveIndex].secondaryWave;
			
			water.RampToWave1(target1.length, 0, target1.speed, target1.minPerceivedSpeed, 2, target1.pushBackForce);
			water.RampToWave2(target2.length, 0, target2.speed, target2.minPerceivedSpeed, 2, target2.pushBackForce);
			
			myTime = 0;
			return;
		}
		else if(inRewardWave){
			if (myTime >= rewardWaveDifficulty.rewardDuration){
				inRewardWave = false;
				if (currentWaveIndex < currentWaves.Length) {
					// currentWaveIndex was already reset to 0 for the new difficulty, so this
					// applies its first wave. That wave's data was held back while the reward wave
					// ran.
					SetCurrentWaveData(currentWaves[currentWaveIndex]);
				}
				gameManager.IncrementWave();
				fe.HideBonusBanner();
				fe.ShowSharkMeter(true);
			}
		}		
		else if (useWaveOverride)
		{
			RealTimeTuning(updateData);
		}
		else
		{
			// Coming back from live tuning restarts the timer and clears the override, so turning
			// the override on again re-applies it.
			if (_previouslyTuning) {
				myTime = 0;
				overrideWave = null;
				_previouslyTuning = false;
			}
			NormalWaveUpdate(updateData);
		}
		
		HandleMilstoneCoinLogic();
	}
	private void NormalWaveUpdate(UpdateData updateData)
	{
		// Example: with 3 waves, expiry of wave 2 moves the index to 3. That passes the end, so
		// the optional reward wave starts, the index returns to 0 and the difficulty advances.
		if (myTime >= currentWaves[currentWaveIndex].waveDuration)
		{
			currentWaveIndex++;
			
			//Reached the end of our difficulty
			if (currentWaveIndex >= currentWaves.Length)
			{	
				if (currentDifficulty.useRewardWave){
					inRewardWave = true;
					rewardWaveDifficulty = currentDifficulty;
					StartRewardWave();
				}
				//Let's try a new difficulty
				currentWaveIndex =0;
				currentDifficultyIndex++;
				if (currentDifficultyIndex < gameTuning.difficultyLevels.Count) {
					// nextDifficulty already holds the level at the new index.
					currentDifficulty = nextDifficulty;
					
					int testNextDifficulty = currentDifficultyIndex + 1;
					if (testNextDifficulty < gameTuning.difficultyLevels.Count) {
						nextDifficulty = gameTuning.difficultyLevels[testNextDifficulty];
					} else {
						nextDifficulty = gameTuning.difficultyLevels[currentDifficultyIndex];
					}
				} else {
					// Do some magical junk here.
					currentDifficultyIndex = gameTuning.difficultyLevels.Count - 1;
					waveDifficultyFactor += 0.1f;
				}
				// The waves built earlier are used now. A fresh set is built for the new next
				// difficulty, and an empty result keeps the previous set.
				currentWaves = nextWaves; //Created at the very end of last wave
				
				WaveTuning[] testWaveArray = gameTuning.BuildWaveForDifficulty(nextDifficulty);
				if (testWaveArray.Length > 0){
					nextWaves = testWaveArray;
				}
			}
			
			//only display if we haven't already moved on.
			if (!inRewardWave && currentWaveIndex < currentWaves.Length) {
				SetCurrentWaveData(currentWaves[currentWaveIndex]);
			}
		} // End of normal wave difficulty.
	}
	
	private void StartRewardWave(){
		SetRewardWaveData(rewardWaveDifficulty);
		// The chest's sink delay matches the reward duration. The shark is then pushed back to at
		// least sharkRewardDistanceMin.
		chestManager.SetSinkDelay(rewardWaveDifficulty.rewardDuration);
		chestManager.SendSingle(rewardWaveDifficulty.rewardChest);
		fe.ShowBonusBanner();
		fe.ShowSharkMeter(false);
		seaMineEnemyManager.ExplodeAll();
		
		if (sharkMeter.GetDeltaX() < sharkRewardDistanceMin) {
			sharkMeter.SetDeltaX(sharkRewardDistanceMin);
		}
	}
	
	public void RealTimeTuning(UpdateData updateData)
	{
		_previouslyTuning = true;
		
		waveDifficultyFactor = 1;
		
		// init override wave
		if (overrideWave == null || overrideWave.name != gameTuning.overrideWave.name)
		{
			overrideWave = gameTuning.overrideWave;

			SetCurrentWaveData(overrideWave);
			
			currentWaveIndex = 0;
			if (currentDifficultyIndex != overrideWave.selectedDifficultyIndex)
			{
				currentDifficultyIndex = overrideWave.selectedDifficultyIndex;
				currentDifficulty = gameTuning.difficultyLevels[currentDifficultyIndex];
				int testNextDifficulty = currentDifficultyIndex+1;
				if (testNextDifficulty < gameTuning.difficultyLevels.Count){
					nextDifficulty = gameTuning.difficultyLevels[testNextDifficulty];
				} else {
					nextDifficulty = gameTuning.difficultyLevels[gameTuning.difficultyLevels.Count-1];
				}
				currentWaves = gameTuning.BuildWaveForDifficulty(currentDifficulty);
				nextWaves = gameTuning.BuildWaveForDifficulty(nextDifficulty);
			}
		}
		// override the wave constantly
		else if (myTime >= overrideWave.waveDuration)
		{	
			SetCurrentWaveData(overrideWave);
		}
	}
	
	private void HandleMilstoneCoinLogic()
	{
		int temp_numDay = gameManager.GetDays();
		// A milestone pays only on the exact day it names. For milestones at days 5 and 10, day 5
		// sends the first reward coin and sets the target to 10.
		if (temp_numDay != numDays)
		{
			numDays = temp_numDay;
			if (numDays == targetMilestoneDays)
			{	
				popCanManager.SendSingle(milestoneArray[currentMilestoneIndex].rewardCoin);
				currentMilestoneIndex++;
				if (currentMilestoneIndex >= milestoneArray.Length) {
					// At the last milestone, the index and target stay on that milestone.
					currentMilestoneIndex = milestoneArray.Length -1; // don't go past maximum
				}
				targetMilestoneDays = milestoneArray[currentMilestoneIndex].days;
			}
		}
	}
	
	private void SetCurrentWaveData(WaveTuning currentWave)
	{
		// Main Wave
		PhysicalWave target1 = currentWave.primaryWave;
		PhysicalWave target2 = currentWave.secondaryWave;
		water.RampToWave1(target1.length, target1.scale, target1.speed, target1.minPerceivedSpeed, target1.rampUpTime, target1.pushBackForce);
		water.RampToWave2(target2.length, target2.scale, target2.speed, target2.minPerceivedSpeed, target2.rampUpTime, target2.pushBackForce);
		
		// Enemy Spawning
		SpawnTuning t_spawnTuning = currentWave.jellyfishSpawnTuning;
		// Each manager receives the entities of its own value-object type together with the shared
		// factor, the wave duration and the spawnEnemies toggle. The coin manager also uses that
		// toggle.
		jellyfishManager.SetSpawnData(t_spawnTuning.GetEntityArrayFromType(typeof(JellyfishVO), gameTuning.valueObjectTuning), t_spawnTuning, waveDifficultyFactor, currentWave.waveDuration, spawnEnemies);
		t_spawnTuning = currentWave.piranhaSpawnTuning;
		piranhaManager.SetSpawnData(t_spawnTuning.GetEntityArrayFromType(typeof(PiranhaVO), gameTuning.valueObjectTuning), t_spawnTuning, waveDifficultyFactor, currentWave.waveDuration, spawnEnemies);
		t_spawnTuning = currentWave.pufferSpawnTuning;
		pufferfishManager.SetSpawnData(t_spawnTuning.GetEntityArrayFromType(typeof(PufferfishVO), gameTuning.valueObjectTuning), t_spawnTuning,  waveDifficultyFactor, currentWave.waveDuration, spawnEnemies);
		t_spawnTuning = currentWave.seagullSpawnTuning;
		seagullManager.SetSpawnData(t_spawnTuning.GetEntityArrayFromType(typeof(SeagullVO), gameTuning.valueObjectTuning), t_spawnTuning, waveDifficultyFactor, currentWave.waveDuration, spawnEnemies);
		t_spawnTuning = currentWave.seaMineSpawnTuning;
		seaMineEnemyManager.SetSpawnData(t_spawnTuning.GetEntityArrayFromType(typeof(SeaMineEnemyVO), gameTuning.valueObjectTuning), t_spawnTuning,  waveDifficultyFactor, currentWave.waveDuration, spawnEnemies);
		t_spawnTuning = currentWave.coinSpawnTuning;
		popCanManager.SetSpawnData(t_spawnTuning.GetEntityArrayFromType(typeof(CoinVO), gameTuning.valueObjectTuning), t_spawnTuning,  waveDifficultyFactor, currentWave.waveDuration, spawnEnemies);
		
		myTime = 0;
		cameraControl.SetMinZoomZ(currentWave.cameraZ);
		cameraControl.SetBottomYPos(currentWave.waveViewBottomLimit);
		
	}
	
	private void SetRewardWaveData (WaveDifficulty rewardInfo)
	{
		// Main Wave
		PhysicalWave target1 = rewardInfo.primaryPhysicalWave;
		PhysicalWave target2 = rewardInfo.secondaryPhysicalWave;
		water.RampToWave1(target1.length, target1.scale, target1.speed, target1.minPerceivedSpeed, target1.rampUpTime, target1.pushBackForce);
		water.RampToWave2(target2.length, target2.scale, target2.speed, target2.minPerceivedSpeed, target2.rampUpTime, target2.pushBackForce);
		
		// Turns spawning off in all six managers for the length of the reward wave.
		SetEnemySpawn(false);
		
		myTime = 0;
		cameraControl.SetMinZoomZ(rewardInfo.cameraZoom);
		cameraControl.SetBottomYPos(rewardInfo.waveViewBottomLimit);
		
	}
	
	private void SetEnemySpawn(bool val)
	{	
		jellyfishManager.SetSpawnEnabled(val);
		piranhaManager.SetSpawnEnabled(val);
		pufferfishManager.SetSpawnEnabled(val);
		seagullManager.SetSpawnEnabled(val);
		seaMineEnemyManager.SetSpawnEnabled(val);
		popCanManager.SetSpawnEnabled(val);
		
	}
	
	public void LateUpdate()
	{
		
		// Writes the debug overlay text. It shows the override wave while live tuning is on.
		if (!isInitialised)
			return;
			
		if (useWaveOverride && overrideWave != null) {
			DebugPrint.AddText ("Difficulty: " + overrideWave.difficulty.name + " Wave: " + overrideWave.name + "\nDifficulty Factor: " + waveDifficultyFactor);
		}
		else if (currentWaveIndex<currentWaves.Length) {
			DebugPrint.AddText ("Difficulty: " + currentDifficulty.name + " Wave: " + currentWaves[currentWaveIndex].name + "\nDifficulty Factor: " + waveDifficultyFactor + " DiffWaveIndex: " + currentWaveIndex);
		}
	}
	
	public float GetSharkChaseSpeed()
	{
		// Returns 0 until Restart has finished setting up the difficulties.
		if (isInitialised)
			return currentDifficulty.sharkChaseSpeed;
		else
			return 0;
	}
	
	public float GetWaveScale()
	{
		// Returns 0 when the index is past the end of the current waves.
		return (currentWaveIndex<currentWaves.Length)?currentWaves[currentWaveIndex].primaryWave.scale:0;
	}
	
	public void SetInitialCamera()
	{
		// Finds the camera itself when Start has not yet cached it. It reads currentWaves, so
		// Restart must have run first.
		if (cameraControl == null){ 
		cameraControl = GameObject.Find("Camera").GetComponent<CameraLogic>();
		}
		cameraControl.SetMinZoomZ(currentWaves[currentWaveIndex].cameraZ);
		cameraControl.SetBottomYPos(currentWaves[currentWaveIndex].waveViewBottomLimit);
	
	}
	public WaveDifficulty GetCurrentDifficulty()
	{
		return currentDifficulty;
	}
	
	public int GetCurrentWaveIndex()
	{
		return currentWaveIndex;
	}
}
