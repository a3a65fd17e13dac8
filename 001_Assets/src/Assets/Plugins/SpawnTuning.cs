/*
 * Holds one entity kind's spawn settings for a wave: a spawn rate, group spawning values, and the
 * indices of the chosen value objects. GetEntityArrayFromType resolves a type to the matching list
 * in a VOTuning. It then returns the entries at the stored indices, in their stored order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpawnTuning
{
	[SerializeField]
	private float _spawnPerSecond;

	[SerializeField]
	private bool _showTuningFoldout;

	[SerializeField]
	private int _groupSpawnMaximum;

	[SerializeField]
	private int _groupSpawnNumber;

	[SerializeField]
	private int _groupSpawnStartXOffset;

	[SerializeField]
	private int _groupSpawnSpacing;

	[SerializeField]
	private float _groupSpawnDuration;

	[SerializeField]
	private bool _showGroupFoldout;

	[SerializeField]
	private bool _enableGroupSpawning;

	[SerializeField]
	private bool _showListFoldout;

	[SerializeField]
	private List<BaseVO> _voList;

	[SerializeField]
	private List<int> _selectedVOList;

	/// <summary>
	/// Not marked SerializeField, so Unity does not save it; it holds only runtime state.
	/// </summary>
	private int _groupSpawnCount;

	public float spawnPerSecond
	{
		get
		{
			return _spawnPerSecond;
		}
		set
		{
			_spawnPerSecond = value;
		}
	}

	public bool showTuningFoldout
	{
		get
		{
			return _showTuningFoldout;
		}
		set
		{
			_showTuningFoldout = value;
		}
	}

	public int groupSpawnMaximum
	{
		get
		{
			return _groupSpawnMaximum;
		}
		set
		{
			_groupSpawnMaximum = value;
		}
	}

	public int groupSpawnNumber
	{
		get
		{
			return _groupSpawnNumber;
		}
		set
		{
			_groupSpawnNumber = value;
		}
	}

	public int groupSpawnStartXOffset
	{
		get
		{
			return _groupSpawnStartXOffset;
		}
		set
		{
			_groupSpawnStartXOffset = value;
		}
	}

	public int groupSpawnSpacing
	{
		get
		{
			return _groupSpawnSpacing;
		}
		set
		{
			_groupSpawnSpacing = value;
		}
	}

	public float groupSpawnDuration
	{
		get
		{
			return _groupSpawnDuration;
		}
		set
		{
			_groupSpawnDuration = value;
		}
	}

	public bool showGroupFoldout
	{
		get
		{
			return _showGroupFoldout;
		}
		set
		{
			_showGroupFoldout = value;
		}
	}

	public bool enableGroupSpawning
	{
		get
		{
			return _enableGroupSpawning;
		}
		set
		{
			_enableGroupSpawning = value;
		}
	}

	public bool showListFoldout
	{
		get
		{
			return _showListFoldout;
		}
		set
		{
			_showListFoldout = value;
		}
	}

	public List<BaseVO> voList
	{
		get
		{
			return _voList;
		}
		set
		{
			_voList = value;
		}
	}

	public List<int> selectedVOList
	{
		get
		{
			return _selectedVOList;
		}
		set
		{
			_selectedVOList = value;
		}
	}

	public int groupSpawnCount
	{
		get
		{
			return _groupSpawnCount;
		}
		set
		{
			_groupSpawnCount = value;
		}
	}

	/// <summary>
	/// Returns an empty array for a type with no matching list. Each index must lie inside the
	/// source list or the array access throws. Duplicates are kept, so selected indices {2, 0, 2}
	/// over [a, b, c] give [c, a, c].
	/// </summary>
	public BaseVO[] GetEntityArrayFromType(Type type, VOTuning tuning)
	{
		BaseVO[] sourceListFromType = GetSourceListFromType(type, tuning);
		List<BaseVO> entities = new List<BaseVO>();
		if (sourceListFromType == null)
		{
			return entities.ToArray();
		}
		foreach (int selectedVO in _selectedVOList)
		{
			entities.Add(sourceListFromType[selectedVO]);
		}
		return entities.ToArray();
	}

	/// <summary>
	/// Compares types exactly, so a subclass of a listed type falls through to null. The result is
	/// a fresh array copy of the VOTuning list.
	/// </summary>
	private BaseVO[] GetSourceListFromType(Type type, VOTuning tuning)
	{
		if (type == typeof(JellyfishVO))
		{
			return tuning.jellyfishVOs.ToArray();
		}
		if (type == typeof(PiranhaVO))
		{
			return tuning.piranhaVOs.ToArray();
		}
		if (type == typeof(PufferfishVO))
		{
			return tuning.pufferfishVOs.ToArray();
		}
		if (type == typeof(SeagullVO))
		{
			return tuning.seagullVOs.ToArray();
		}
		if (type == typeof(SeaMineEnemyVO))
		{
			return tuning.seaMineVOs.ToArray();
		}
		if (type == typeof(ChestVO))
		{
			return tuning.chestVOs.ToArray();
		}
		if (type == typeof(CoinVO))
		{
			return tuning.coinVOs.ToArray();
		}
		return null;
	}
}
