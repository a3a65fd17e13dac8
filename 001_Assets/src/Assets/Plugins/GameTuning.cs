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

	public WaveTuning[] BuildWaveForDifficulty(WaveDifficulty difficulty)
	{
		List<WaveTuning> list = new List<WaveTuning>();
		List<WaveTuning> wavesFromDifficulty = GetWavesFromDifficulty(difficulty);
		float num = 0f;
		if (wavesFromDifficulty.Count == 0)
		{
			return list.ToArray();
		}
		while (num < (float)difficulty.levelTargetDuration)
		{
			Random.seed = (int)(Time.realtimeSinceStartup * Random.Range(0f, 1000000f));
			WaveTuning.WAVE_FOCUS focus = (WaveTuning.WAVE_FOCUS)Random.Range(0, 3);
			List<WaveTuning> focusWaves = GetFocusWaves(wavesFromDifficulty, focus, difficulty.chainDurationTarget, ref num);
			while (focusWaves.Count == 0)
			{
				focus++;
				focus = ((focus < WaveTuning.WAVE_FOCUS.FOCUS_MAX) ? focus : WaveTuning.WAVE_FOCUS.FOCUS_WAVES);
				focusWaves = GetFocusWaves(wavesFromDifficulty, focus, difficulty.chainDurationTarget, ref num);
			}
			list.AddRange(focusWaves);
		}
		return list.ToArray();
	}

	private List<WaveTuning> GetWavesFromDifficulty(WaveDifficulty difficulty)
	{
		List<WaveTuning> list = new List<WaveTuning>();
		foreach (WaveTuning gameWave in _gameWaves)
		{
			if (gameWave.difficulty.name == difficulty.name)
			{
				list.Add(gameWave);
			}
		}
		Shuffle(ref list);
		return list;
	}

	private List<WaveTuning> GetFocusWaves(List<WaveTuning> sourceList, WaveTuning.WAVE_FOCUS focus, float targetDuration, ref float totalDiffDuration)
	{
		List<WaveTuning> list = new List<WaveTuning>();
		List<WaveTuning> list2 = new List<WaveTuning>();
		float num = 0f;
		foreach (WaveTuning source in sourceList)
		{
			if (source.waveFocus == focus)
			{
				list.Add(source);
			}
		}
		if (list.Count == 0)
		{
			return list2;
		}
		while (num < targetDuration)
		{
			Shuffle(ref list);
			for (int i = 0; i < list.Count; i++)
			{
				if (num < targetDuration)
				{
					list2.Add(list[i]);
					num += list[i].waveDuration;
				}
			}
		}
		totalDiffDuration += num;
		return list2;
	}

	private static System.Random random = new System.Random();

	public static void Shuffle<T>(ref List<T> list)
	{
		int num = list.Count;
		while (num > 1)
		{
			num--;
			int index = random.Next(num + 1);
			T value = list[index];
			list[index] = list[num];
			list[num] = value;
		}
	}
}
