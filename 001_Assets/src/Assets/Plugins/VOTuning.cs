/*
 * Keeps, for each of seven entity kinds, a list of value objects and a VOTuningData entry beside
 * it. SpawnTuning picks a list from here by type and indexes into it. Reordering or removing
 * entries therefore changes which objects a wave's stored indices refer to. The getters hand out
 * the live lists, so changes made through them change the stored data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class VOTuning
{
	/// <summary>
	/// Each tuning entry is paired with its list only by name; nothing in this class ties an
	/// entry's contents to its list.
	/// </summary>
	[SerializeField]
	private List<CoinVO> _coinVOs;

	[SerializeField]
	private VOTuningData _coinTuning;

	[SerializeField]
	private List<JellyfishVO> _jellyfishVOs;

	[SerializeField]
	private VOTuningData _jellyfishTuning;

	[SerializeField]
	private List<PiranhaVO> _piranhaVOs;

	[SerializeField]
	private VOTuningData _piranhaTuning;

	[SerializeField]
	private List<PufferfishVO> _pufferfishVOs;

	[SerializeField]
	private VOTuningData _pufferfishTuning;

	[SerializeField]
	private List<SeagullVO> _seagullVOs;

	[SerializeField]
	private VOTuningData _seagullTuning;

	[SerializeField]
	private List<SeaMineEnemyVO> _seaMineVOs;

	[SerializeField]
	private VOTuningData _seaMineTuning;

	[SerializeField]
	private List<ChestVO> _chestVOs;

	[SerializeField]
	private VOTuningData _chestTuning;

	public List<CoinVO> coinVOs
	{
		get
		{
			return _coinVOs;
		}
		set
		{
			_coinVOs = value;
		}
	}

	public VOTuningData coinTuning
	{
		get
		{
			return _coinTuning;
		}
		set
		{
			_coinTuning = value;
		}
	}

	public List<JellyfishVO> jellyfishVOs
	{
		get
		{
			return _jellyfishVOs;
		}
		set
		{
			_jellyfishVOs = value;
		}
	}

	public VOTuningData jellyfishTuning
	{
		get
		{
			return _jellyfishTuning;
		}
		set
		{
			_jellyfishTuning = value;
		}
	}

	public List<PiranhaVO> piranhaVOs
	{
		get
		{
			return _piranhaVOs;
		}
		set
		{
			_piranhaVOs = value;
		}
	}

	public VOTuningData piranhaTuning
	{
		get
		{
			return _piranhaTuning;
		}
		set
		{
			_piranhaTuning = value;
		}
	}

	public List<PufferfishVO> pufferfishVOs
	{
		get
		{
			return _pufferfishVOs;
		}
		set
		{
			_pufferfishVOs = value;
		}
	}

	public VOTuningData pufferfishTuning
	{
		get
		{
			return _pufferfishTuning;
		}
		set
		{
			_pufferfishTuning = value;
		}
	}

	public List<SeagullVO> seagullVOs
	{
		get
		{
			return _seagullVOs;
		}
		set
		{
			_seagullVOs = value;
		}
	}

	public VOTuningData seagullTuning
	{
		get
		{
			return _seagullTuning;
		}
		set
		{
			_seagullTuning = value;
		}
	}

	public List<SeaMineEnemyVO> seaMineVOs
	{
		get
		{
			return _seaMineVOs;
		}
		set
		{
			_seaMineVOs = value;
		}
	}

	public VOTuningData seaMineTuning
	{
		get
		{
			return _seaMineTuning;
		}
		set
		{
			_seaMineTuning = value;
		}
	}

	public List<ChestVO> chestVOs
	{
		get
		{
			return _chestVOs;
		}
		set
		{
			_chestVOs = value;
		}
	}

	public VOTuningData chestTuning
	{
		get
		{
			return _chestTuning;
		}
		set
		{
			_chestTuning = value;
		}
	}
}
