/*
 * Describes one wave template: its duration, ramp and camera values, its focus, the difficulty it
 * is filed under, two physical waves, and one SpawnTuning per entity kind. GameTuning groups
 * templates by the difficulty's name and by waveFocus. It then strings them into chains whose
 * summed waveDuration meets the difficulty's targets.
 */
using System;
using UnityEngine;

[Serializable]
public class WaveTuning
{
	/// <summary>
	/// The real focuses are the first three members, and FOCUS_MAX is their count. GameTuning uses
	/// FOCUS_MAX as the exclusive bound for random picks and as the point where focus cycling wraps
	/// back to FOCUS_WAVES.
	/// </summary>
	public enum WAVE_FOCUS
	{
		FOCUS_WAVES,
		FOCUS_ENEMIES,
		FOCUS_COMBO,
		FOCUS_MAX
	}

	[SerializeField]
	private string _name = "Default";

	[SerializeField]
	private bool _showFoldout;

	[SerializeField]
	private float _rampTime = 2f;

	[SerializeField]
	private float _cameraZ = 400f;

	[SerializeField]
	private float _waveViewBottomLimit;

	/// <summary>
	/// Added to a chain's total each time this wave is picked. With the default of 5, a chain
	/// target of 7 takes two picks.
	/// </summary>
	[SerializeField]
	private float _waveDuration = 5f;

	[SerializeField]
	private WAVE_FOCUS _waveFocus = WAVE_FOCUS.FOCUS_ENEMIES;

	/// <summary>
	/// The selected index fields sit next to the objects they select, and setting one leaves the
	/// other unchanged.
	/// </summary>
	[SerializeField]
	private int _selectedDifficultyIndex;

	[SerializeField]
	private int _selectedPrimaryIndex;

	[SerializeField]
	private int _selectedSecondaryIndex;

	/// <summary>
	/// Unity serializes this plain class by value, so the stored difficulty is its own copy. Only
	/// its name links it to an entry in GameTuning's list.
	/// </summary>
	[SerializeField]
	private WaveDifficulty _difficulty;

	[SerializeField]
	private PhysicalWave _primaryWave;

	[SerializeField]
	private PhysicalWave _secondaryWave;

	/// <summary>
	/// Each SpawnTuning keeps its own selected indices, which are read against the VOTuning list of
	/// the matching kind.
	/// </summary>
	[SerializeField]
	private SpawnTuning _coinSpawnTuning;

	[SerializeField]
	private SpawnTuning _jellyfishSpawnTuning;

	[SerializeField]
	private SpawnTuning _piranhaSpawnTuning;

	[SerializeField]
	private SpawnTuning _pufferSpawnTuning;

	[SerializeField]
	private SpawnTuning _seagullSpawnTuning;

	[SerializeField]
	private SpawnTuning _seaMineSpawnTuning;

	public bool showFoldout
	{
		get
		{
			return _showFoldout;
		}
		set
		{
			_showFoldout = value;
		}
	}

	public string name
	{
		get
		{
			return _name;
		}
		set
		{
			_name = value;
		}
	}

	public float rampTime
	{
		get
		{
			return _rampTime;
		}
		set
		{
			_rampTime = value;
		}
	}

	public float cameraZ
	{
		get
		{
			return _cameraZ;
		}
		set
		{
			_cameraZ = value;
		}
	}

	public float waveViewBottomLimit
	{
		get
		{
			return _waveViewBottomLimit;
		}
		set
		{
			_waveViewBottomLimit = value;
		}
	}

	public float waveDuration
	{
		get
		{
			return _waveDuration;
		}
		set
		{
			_waveDuration = value;
		}
	}

	public WAVE_FOCUS waveFocus
	{
		get
		{
			return _waveFocus;
		}
		set
		{
			_waveFocus = value;
		}
	}

	public int selectedDifficultyIndex
	{
		get
		{
			return _selectedDifficultyIndex;
		}
		set
		{
			_selectedDifficultyIndex = value;
		}
	}

	public int selectedPrimaryIndex
	{
		get
		{
			return _selectedPrimaryIndex;
		}
		set
		{
			_selectedPrimaryIndex = value;
		}
	}

	public int selectedSecondaryIndex
	{
		get
		{
			return _selectedSecondaryIndex;
		}
		set
		{
			_selectedSecondaryIndex = value;
		}
	}

	public WaveDifficulty difficulty
	{
		get
		{
			return _difficulty;
		}
		set
		{
			_difficulty = value;
		}
	}

	public PhysicalWave primaryWave
	{
		get
		{
			return _primaryWave;
		}
		set
		{
			_primaryWave = value;
		}
	}

	public PhysicalWave secondaryWave
	{
		get
		{
			return _secondaryWave;
		}
		set
		{
			_secondaryWave = value;
		}
	}

	public SpawnTuning coinSpawnTuning
	{
		get
		{
			return _coinSpawnTuning;
		}
		set
		{
			_coinSpawnTuning = value;
		}
	}

	public SpawnTuning jellyfishSpawnTuning
	{
		get
		{
			return _jellyfishSpawnTuning;
		}
		set
		{
			_jellyfishSpawnTuning = value;
		}
	}

	public SpawnTuning piranhaSpawnTuning
	{
		get
		{
			return _piranhaSpawnTuning;
		}
		set
		{
			_piranhaSpawnTuning = value;
		}
	}

	public SpawnTuning pufferSpawnTuning
	{
		get
		{
			return _pufferSpawnTuning;
		}
		set
		{
			_pufferSpawnTuning = value;
		}
	}

	public SpawnTuning seagullSpawnTuning
	{
		get
		{
			return _seagullSpawnTuning;
		}
		set
		{
			_seagullSpawnTuning = value;
		}
	}

	public SpawnTuning seaMineSpawnTuning
	{
		get
		{
			return _seaMineSpawnTuning;
		}
		set
		{
			_seaMineSpawnTuning = value;
		}
	}
}
