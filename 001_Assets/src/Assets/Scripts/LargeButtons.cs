using UnityEngine;

// The "large buttons" option: the game HUD shows the big control buttons when it is on.
public class LargeButtons
{
	private static bool _isLargeButtons = false;

	public static bool isLargeButtons
	{
		get
		{
			return _isLargeButtons;
		}
		set
		{
			_isLargeButtons = value;
			PlayerPrefs.SetInt("LargeButtons", _isLargeButtons ? 1 : 0);
		}
	}
}
