// The tuning of the game scene (the GameTuning inspector): the value objects of each enemy, coin and chest, the
// milestones, two difficulties with their waves and reward chests. Short waves and days, frequent spawns, so
// every job of a run happens within a few minutes of play.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills a GameTuning object with the game's tuning. Most values are written through Set with a
/// field name given as a string. The caller gets the normal coin from NormalCoin and passes it into
/// Fill, so one CoinVO instance serves as _normalCoin, the first entry of the coin list and the
/// reward chest's coin. Fill builds one value object per enemy kind, one chest shared by both
/// difficulties, two difficulties, five waves and two milestones. Difficulty and Wave build their
/// sea motion with Sea and their spawn rates with Spawn.
/// </summary>
public static class WavesTuning
{
	public static CoinVO NormalCoin()
	{
		// Worth 5 coins. The same instance is reused wherever the normal coin appears.
		return new CoinVO { name = "Coin", coinValue = 5, scaleFactor = 1.0f, driftRate = 20.0f, sinkRate = 20.0f, surfaceTime = 4.0f, waterLineTop = 10.0f };
	}

	public static void Fill(GameTuning tuning, CoinVO normalCoin)
	{
		// The milestone coin is worth 50, drawn at twice the scale and stays up 6 s instead of 4.
		var milestoneCoin = new CoinVO { name = "Milestone Coin", coinValue = 50, scaleFactor = 2.0f, driftRate = 20.0f, sinkRate = 20.0f, surfaceTime = 6.0f, waterLineTop = 10.0f };
		// A single chest takes 3 hits and pays between 5 and 10 normal coins. Both difficulties
		// share this one instance.
		var chest = new ChestVO { name = "Reward Chest", health = 3, minCoins = 5, maxCoins = 10, rewardCoin = normalCoin, driftRate = 30.0f, rotationSpeed = 2.0f, sinkDelay = 3.0f, sinkRate = 30.0f, waterLine = -10.0f, spawnVelocity = new Vector2(100.0f, 1000.0f), spawnVelocityRange = new Vector2(100.0f, 80.0f) };
		// Each list holds exactly one value object. Every per-kind tuning data is a fresh, empty
		// VOTuningData.
		var vos = new VOTuning
		{
			coinVOs = new List<CoinVO> { normalCoin, milestoneCoin },
			jellyfishVOs = new List<JellyfishVO> { new JellyfishVO { name = "Jelly", points = 100, numSpawnedCoins = 3, driftRate = 40.0f, swimRate = 3.0f, sinkRate = 10.0f, surfaceTime = 4.0f, waterLine = -10.0f, waterLineSpawnOffset = -3.0f } },
			piranhaVOs = new List<PiranhaVO> { new PiranhaVO { name = "Biter", points = 150, numSpawnedCoins = 3, swimRate = 60.0f, waterLine = -100.0f, launchProximity = 250.0f, launchDelay = 0.5f, launchAngle = 50.0f, launchForce = 1100.0f, relaunchDelay = 2.0f, flyForce = 700.0f, holdTime = 0.1f, rotateRate = 360.0f, rotationDamping = 5.0f } },
			pufferfishVOs = new List<PufferfishVO> { new PufferfishVO { name = "Puffer", points = 120, numSpawnedCoins = 3, swimRate = 50.0f, waterLine = 10.0f, spikeProximity = 200.0f, holdTime = 0.1f, rotateRate = 360.0f, rotationDamping = 5.0f } },
			seagullVOs = new List<SeagullVO> { new SeagullVO { name = "Gull", points = 120, numSpawnedCoins = 3, ySpawnPos = 200.0f, minFlyRate = 60.0f, flyUpRate = 0.002f, sinkRate = 0.002f, rotateRate = 360.0f } },
			seaMineVOs = new List<SeaMineEnemyVO> { new SeaMineEnemyVO { name = "Mine", numSpawnedCoins = 5, driftRate = 40.0f, waterLine = -5.0f, explosionForce = 300.0f, explosionYMultiple = 1.0f } },
			chestVOs = new List<ChestVO> { chest },
			coinTuning = new VOTuningData(),
			jellyfishTuning = new VOTuningData(),
			piranhaTuning = new VOTuningData(),
			pufferfishTuning = new VOTuningData(),
			seagullTuning = new VOTuningData(),
			seaMineTuning = new VOTuningData(),
			chestTuning = new VOTuningData()
		};

		// The two difficulties differ only in shark chase speed, 1.0 against 1.5.
		var easy = Difficulty("Easy", 1.0f, chest);
		var hard = Difficulty("Hard", 1.5f, chest);
		// The rate arguments are per second, in the order coins, jellyfish, piranhas, puffers,
		// seagulls, mines. For example, Easy Coins spawns 1 coin and 0.3 piranhas per second and
		// no mines.
		var waves = new List<WaveTuning>
		{
			Wave("Easy Coins", easy, WaveTuning.WAVE_FOCUS.FOCUS_WAVES, 1.0f, 0.1f, 0.3f, 0.1f, 0.05f, 0.0f),
			Wave("Easy Fish", easy, WaveTuning.WAVE_FOCUS.FOCUS_ENEMIES, 0.5f, 0.2f, 0.4f, 0.2f, 0.1f, 0.05f),
			Wave("Easy Combo", easy, WaveTuning.WAVE_FOCUS.FOCUS_COMBO, 0.5f, 0.3f, 0.5f, 0.2f, 0.1f, 0.05f),
			Wave("Hard Fish", hard, WaveTuning.WAVE_FOCUS.FOCUS_ENEMIES, 0.5f, 0.3f, 0.6f, 0.3f, 0.15f, 0.1f),
			Wave("Hard Combo", hard, WaveTuning.WAVE_FOCUS.FOCUS_COMBO, 0.5f, 0.3f, 0.6f, 0.3f, 0.15f, 0.15f)
		};

		// The name strings must match GameTuning's field names exactly, or the value is not stored
		// in that field.
		tuning.Set("_todCycleMultipier", 1);
		tuning.Set("_normalCoin", normalCoin);
		// Both milestones reward the same 50-coin coin, after 1 and 3 days.
		tuning.Set("_milestoneList", new List<Milestone> { Milestone("First days", 1, milestoneCoin), Milestone("Later days", 3, milestoneCoin) });
		tuning.Set("_difficultyLevels", new List<WaveDifficulty> { easy, hard });
		tuning.Set("_valueObjectTuning", vos);
		tuning.Set("_gameWaves", waves);
		// The override wave is the same instance as the first list entry, Easy Coins.
		tuning.Set("_overrideWave", waves[0]);
	}

	static Milestone Milestone(string name, int days, CoinVO coin)
	{
		return new Milestone().Set("_name", name).Set("_days", days).Set("_rewardCoin", coin);
	}

	static PhysicalWave Sea(float length, float scale, float speed)
	{
		// Only length, scale and speed vary between seas. Minimum perceived speed 0.5, ramp-up 2 s
		// and push-back 1 are the same for all.
		return new PhysicalWave { length = length, scale = scale, speed = speed, minPerceivedSpeed = 0.5f, rampUpTime = 2.0f, pushBackForce = 1.0f };
	}

	static WaveDifficulty Difficulty(string name, float sharkChaseSpeed, ChestVO chest)
	{
		// A 30-unit level target and a 10-unit chain target. A reward wave of 10 s brings the
		// shared chest. Its sea is gentler than a wave's: primary scale 8 against 15.
		return new WaveDifficulty()
			.Set("_name", name)
			.Set("_levelTargetDuration", 30)
			.Set("_chainDurationTarget", 10)
			.Set("_sharkChaseSpeed", sharkChaseSpeed)
			.Set("_useRewardWave", true)
			.Set("_rewardDuration", 10.0f)
			.Set("_rewardChest", chest)
			.Set("_primaryPhysicalWave", Sea(0.01f, 8.0f, -1.0f))
			.Set("_secondaryPhysicalWave", Sea(0.025f, 3.0f, -1.5f))
			.Set("_cameraZoom", 400.0f)
			.Set("_waveViewBottomLimit", -150.0f);
	}

	static WaveTuning Wave(string name, WaveDifficulty difficulty, WaveTuning.WAVE_FOCUS focus, float coins, float jellyfish, float piranhas, float puffers, float seagulls, float mines)
	{
		// Every wave lasts 10 s. Only the coin spawn passes groups = true.
		return new WaveTuning
		{
			name = name
		}
			.Set("_cameraZ", 400.0f)
			.Set("_waveViewBottomLimit", -150.0f)
			.Set("_waveDuration", 10.0f)
			.Set("_waveFocus", focus)
			.Set("_difficulty", difficulty)
			.Set("_primaryWave", Sea(0.01f, 15.0f, -1.5f))
			.Set("_secondaryWave", Sea(0.025f, 5.0f, -2.5f))
			.Set("_coinSpawnTuning", Spawn(coins, true))
			.Set("_jellyfishSpawnTuning", Spawn(jellyfish, false))
			.Set("_piranhaSpawnTuning", Spawn(piranhas, false))
			.Set("_pufferSpawnTuning", Spawn(puffers, false))
			.Set("_seagullSpawnTuning", Spawn(seagulls, false))
			.Set("_seaMineSpawnTuning", Spawn(mines, false));
	}

	// Singles at the rate given; coins also come in rows of five.
	static SpawnTuning Spawn(float perSecond, bool groups)
	{
		// Each spawn tuning starts with an empty voList and selects index 0.
		return new SpawnTuning
		{
			spawnPerSecond = perSecond,
			enableGroupSpawning = groups,
			groupSpawnNumber = 5,
			groupSpawnMaximum = 2,
			groupSpawnStartXOffset = 0,
			groupSpawnSpacing = 50,
			groupSpawnDuration = 4.0f,
			voList = new List<BaseVO>(),
			selectedVOList = new List<int> { 0 }
		};
	}
}
