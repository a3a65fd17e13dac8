/*
 * Serializable bundle of an int count, an int array, a string array and a foldout flag. The class
 * only stores them and checks no relation between listCount and the array lengths.
 */
using System;
using UnityEngine;

[Serializable]
public class VOTuningData
{
	[SerializeField]
	private int _listCount;

	[SerializeField]
	private int[] _tuningInts;

	[SerializeField]
	private string[] _tuningStrings;

	[SerializeField]
	private bool _showFoldout;

	public int listCount
	{
		get
		{
			return _listCount;
		}
		set
		{
			_listCount = value;
		}
	}

	public int[] tuningInts
	{
		get
		{
			return _tuningInts;
		}
		set
		{
			_tuningInts = value;
		}
	}

	public string[] tuningStrings
	{
		get
		{
			return _tuningStrings;
		}
		set
		{
			_tuningStrings = value;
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
