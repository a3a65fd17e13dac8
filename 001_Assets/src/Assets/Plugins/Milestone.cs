/*
 * Serializable record of a milestone: a name, a day count defaulting to 10, a reward coin with an
 * index, and a foldout flag. It only stores these values and has no logic of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class Milestone
{
	[SerializeField]
	private int _rewardCoinIndex;

	[SerializeField]
	private CoinVO _rewardCoin;

	[SerializeField]
	private string _name = string.Empty;

	[SerializeField]
	private int _days = 10;

	[SerializeField]
	private bool _showFoldout;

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

	public int days
	{
		get
		{
			return _days;
		}
		set
		{
			_days = value;
		}
	}

	public int rewardCoinIndex
	{
		get
		{
			return _rewardCoinIndex;
		}
		set
		{
			_rewardCoinIndex = value;
		}
	}

	public CoinVO rewardCoin
	{
		get
		{
			return _rewardCoin;
		}
		set
		{
			_rewardCoin = value;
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
}
