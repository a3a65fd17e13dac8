/*
 * Holds the game's serialized tuning data and assembles a randomized run of waves for a
 * difficulty. BuildWaveForDifficulty takes the waves whose difficulty name matches and shuffles
 * them. It then repeatedly picks a random focus and asks GetFocusWaves for a chain of that focus's
 * waves, until the summed chain durations reach the difficulty's target. Each chain adds its own
 * duration to the running total through a ref parameter, and that total is what ends the outer
 * loop. Shuffle reorders lists in place with one shared System.Random.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameTuning : MonoBehaviour
{
	[SerializeField]
	private int _selectedNormalCoinIndex;

	[SerializeField]
	private int _todCycleMultipier = 1;

	[SerializeField]
	private int _overrideWaveIndex;

	[SerializeField]
	private CoinVO _normalCoin;

	[SerializeField]
	private List<Milestone> _milestoneList;

	[SerializeField]
	private List<WaveDifficulty> _difficultyLevels;

	[SerializeField]
	private VOTuning _valueObjectTuning;

	[SerializeField]
	private List<PhysicalWave> _secondaryPhysicalWaves;

	[SerializeField]
	private List<PhysicalWave> _primaryPhysicalWaves;

	[SerializeField]
	private List<WaveTuning> _gameWaves;

	[SerializeField]
	private WaveTuning _overrideWave;

	public int todCycleMultipier
	{
		get
		{
			return _todCycleMultipier;
		}
		set
		{
			_todCycleMultipier = value;
		}
	}

	public int selectedNormalCoinIndex
	{
		get
		{
			return _selectedNormalCoinIndex;
		}
		set
		{
			_selectedNormalCoinIndex = value;
		}
	}

	public int overrideWaveIndex
	{
		get
		{
			return _overrideWaveIndex;
		}
		set
		{
			_overrideWaveIndex = value;
		}
	}

	public CoinVO normalCoin
	{
		get
		{
			return _normalCoin;
		}
		set
		{
			_normalCoin = value;
		}
	}

	public List<Milestone> milestoneList
	{
		get
		{
			return _milestoneList;
		}
		set
		{
			_milestoneList = value;
		}
	}

	/// <summary>
	/// Builds a new array on each read, so edits to it do not reach the stored list.
	/// </summary>
	public Milestone[] milestoneArray
	{
		get
		{
			return _milestoneList.ToArray();
		}
	}

	public List<WaveDifficulty> difficultyLevels
	{
		get
		{
			return _difficultyLevels;
		}
		set
		{
			_difficultyLevels = value;
		}
	}

	public VOTuning valueObjectTuning
	{
		get
		{
			return _valueObjectTuning;
		}
		set
		{
			_valueObjectTuning = value;
		}
	}

	public List<PhysicalWave> secondaryPhysicalWaves
	{
		get
		{
			return _secondaryPhysicalWaves;
		}
		set
		{
			_secondaryPhysicalWaves = value;
		}
	}

	public List<PhysicalWave> primaryPhysicalWaves
	{
		get
		{
			return _primaryPhysicalWaves;
		}
		set
		{
			_primaryPhysicalWaves = value;
		}
	}

	public List<WaveTuning> gameWaves
	{
		get
		{
			return _gameWaves;
		}
		set
		{
			_gameWaves = value;
		}
	}

	public WaveTuning overrideWave
	{
		get
		{
			return _overrideWave;
		}
		set
		{
			_overrideWave = value;
		}
	}

	/// <summary>
	/// Returns an empty array when no wave has a matching difficulty name. Otherwise it keeps
	/// adding whole chains, so the total can overshoot. With a level target of 15, a chain target
	/// of 7 and waves of 5 each, every chain reaches 10. The loop then stops after two chains, with
	/// four waves and a total of 20.
	/// </summary>
	public WaveTuning[] BuildWaveForDifficulty(WaveDifficulty difficulty)
	{
		List<WaveTuning> waves = new List<WaveTuning>();
		List<WaveTuning> wavesFromDifficulty = GetWavesFromDifficulty(difficulty);
		float totalDuration = 0f;
		if (wavesFromDifficulty.Count == 0)
		{
			return waves.ToArray();
		}
		while (totalDuration < difficulty.levelTargetDuration)
		{
			// Reseeds Unity's global Random before each focus pick, which also changes the
			// sequence seen by any other user of UnityEngine.Random.
			Random.seed = (int)(Time.realtimeSinceStartup * Random.Range(0f, 1000000f));
			// The int overload of Random.Range excludes its upper bound, so FOCUS_MAX itself is
			// never drawn.
			WaveTuning.WAVE_FOCUS focus = (WaveTuning.WAVE_FOCUS)Random.Range(0, (int)WaveTuning.WAVE_FOCUS.FOCUS_MAX);
			List<WaveTuning> focusWaves = GetFocusWaves(wavesFromDifficulty, focus, difficulty.chainDurationTarget, ref totalDuration);
			while (focusWaves.Count == 0)
			{
				// When the drawn focus has no waves, steps to the next focus and wraps past the
				// last real value back to FOCUS_WAVES.
				focus++;
				focus = ((focus < WaveTuning.WAVE_FOCUS.FOCUS_MAX) ? focus : WaveTuning.WAVE_FOCUS.FOCUS_WAVES);
				focusWaves = GetFocusWaves(wavesFromDifficulty, focus, difficulty.chainDurationTarget, ref totalDuration);
			}
			waves.AddRange(focusWaves);
		}
		return waves.ToArray();
	}

	/// <summary>
	/// Matches by name, not by reference, so every difficulty sharing a name shares the same waves;
	/// the result is shuffled once here.
	/// </summary>
	private List<WaveTuning> GetWavesFromDifficulty(WaveDifficulty difficulty)
	{
		List<WaveTuning> waves = new List<WaveTuning>();
		foreach (WaveTuning gameWave in _gameWaves)
		{
			if (gameWave.difficulty.name == difficulty.name)
			{
				waves.Add(gameWave);
			}
		}
		Shuffle(ref waves);
		return waves;
	}

	/// <summary>
	/// Each pass shuffles the candidates and appends them in turn while the chain is short of
	/// targetDuration. A wave therefore appears at most once per pass but may repeat across passes,
	/// and the last wave added can push the chain past the target. With no candidates the chain is
	/// empty and totalDiffDuration is left unchanged, which tells the caller to try another focus.
	/// </summary>
	private List<WaveTuning> GetFocusWaves(List<WaveTuning> sourceList, WaveTuning.WAVE_FOCUS focus, float targetDuration, ref float totalDiffDuration)
	{
		List<WaveTuning> candidates = new List<WaveTuning>();
		List<WaveTuning> chain = new List<WaveTuning>();
		float chainDuration = 0f;
		foreach (WaveTuning source in sourceList)
		{
			if (source.waveFocus == focus)
			{
				candidates.Add(source);
			}
		}
		if (candidates.Count == 0)
		{
			return chain;
		}
		while (chainDuration < targetDuration)
		{
			Shuffle(ref candidates);
			for (int i = 0; i < candidates.Count; i++)
			{
				if (chainDuration < targetDuration)
				{
					chain.Add(candidates[i]);
					chainDuration += candidates[i].waveDuration;
				}
			}
		}
		totalDiffDuration += chainDuration;
		return chain;
	}

	private static System.Random random = new System.Random();

	/// <summary>
	/// Fisher–Yates shuffle in place: walks from the end, swapping each slot with a random index at
	/// or below it. Lists of zero or one item are left unchanged.
	/// </summary>
	public static void Shuffle<T>(ref List<T> list)
	{
		int remaining = list.Count;
		while (remaining > 1)
		{
			remaining--;
			int index = random.Next(remaining + 1);
			T value = list[index];
			list[index] = list[remaining];
			list[remaining] = value;
		}
	}
}
