/*
 * Describes one difficulty level: the total time a built level should run, the length of each
 * focus chain, chase speed, camera values, and an optional reward wave with its chest and
 * duration. GameTuning.BuildWaveForDifficulty reads the two duration targets and finds this
 * difficulty's waves through its name.
 */
using System;
using UnityEngine;

[Serializable]
public class WaveDifficulty
{
	[SerializeField]
	private int _selectedRewardIndex;

	/// <summary>
	/// Acts as the key that links WaveTuning entries to this difficulty, so renaming it detaches
	/// every wave stored under the old name.
	/// </summary>
	[SerializeField]
	private string _name = "Default";

	/// <summary>
	/// Total wave time BuildWaveForDifficulty must reach. Whole chains are added, so the built
	/// level usually runs longer.
	/// </summary>
	[SerializeField]
	private int _levelTargetDuration = 15;

	/// <summary>
	/// Duration each focus chain is filled to in GetFocusWaves. A chain stops at the first wave
	/// that meets or passes it.
	/// </summary>
	[SerializeField]
	private int _chainDurationTarget = 7;

	[SerializeField]
	private float _sharkChaseSpeed = 1f;

	[SerializeField]
	private bool _showFoldout;

	[SerializeField]
	private bool _useRewardWave;

	[SerializeField]
	private bool _showRewardFoldout;

	[SerializeField]
	private PhysicalWave _primaryPhysicalWave;

	[SerializeField]
	private PhysicalWave _secondaryPhysicalWave;

	/// <summary>
	/// The index fields are stored beside the PhysicalWave fields, and setting one does not change
	/// the other.
	/// </summary>
	[SerializeField]
	private int _primaryPhysicalWaveIndex;

	[SerializeField]
	private int _secondaryPhysicalWaveIndex;

	[SerializeField]
	private float _cameraZoom;

	[SerializeField]
	private float _waveViewBottomLimit;

	[SerializeField]
	private float _rewardDuration = 10f;

	[SerializeField]
	private ChestVO _rewardChest;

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

	public int levelTargetDuration
	{
		get
		{
			return _levelTargetDuration;
		}
		set
		{
			_levelTargetDuration = value;
		}
	}

	public int chainDurationTarget
	{
		get
		{
			return _chainDurationTarget;
		}
		set
		{
			_chainDurationTarget = value;
		}
	}

	public int selectedRewardIndex
	{
		get
		{
			return _selectedRewardIndex;
		}
		set
		{
			_selectedRewardIndex = value;
		}
	}

	public float sharkChaseSpeed
	{
		get
		{
			return _sharkChaseSpeed;
		}
		set
		{
			_sharkChaseSpeed = value;
		}
	}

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

	public bool useRewardWave
	{
		get
		{
			return _useRewardWave;
		}
		set
		{
			_useRewardWave = value;
		}
	}

	public bool showRewardFoldout
	{
		get
		{
			return _showRewardFoldout;
		}
		set
		{
			_showRewardFoldout = value;
		}
	}

	public PhysicalWave primaryPhysicalWave
	{
		get
		{
			return _primaryPhysicalWave;
		}
		set
		{
			_primaryPhysicalWave = value;
		}
	}

	public PhysicalWave secondaryPhysicalWave
	{
		get
		{
			return _secondaryPhysicalWave;
		}
		set
		{
			_secondaryPhysicalWave = value;
		}
	}

	public int primaryPhysicalWaveIndex
	{
		get
		{
			return _primaryPhysicalWaveIndex;
		}
		set
		{
			_primaryPhysicalWaveIndex = value;
		}
	}

	public int secondaryPhysicalWaveIndex
	{
		get
		{
			return _secondaryPhysicalWaveIndex;
		}
		set
		{
			_secondaryPhysicalWaveIndex = value;
		}
	}

	public float cameraZoom
	{
		get
		{
			return _cameraZoom;
		}
		set
		{
			_cameraZoom = value;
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

	public float rewardDuration
	{
		get
		{
			return _rewardDuration;
		}
		set
		{
			_rewardDuration = value;
		}
	}

	public ChestVO rewardChest
	{
		get
		{
			return _rewardChest;
		}
		set
		{
			_rewardChest = value;
		}
	}
}
