/*
 * Holds a static vibration switch, saves it to PlayerPrefs "Vibrate" as 1 or 0, and lets
 * Handheld.Vibrate run only while it is on.
 */
using UnityEngine;
 
public class Vibration{
	private static bool _isVibrateOn = false;
	
	public static bool isVibrateOn
	{	
		set
		{
			_isVibrateOn = value;
			
			if ( _isVibrateOn )
			{
				PlayerPrefs.SetInt("Vibrate", 1);
			}
			else
			{
				PlayerPrefs.SetInt("Vibrate", 0);
			}
		}
	}
	
	public static void PlayVibration()
	{
		if ( _isVibrateOn )
		{
			Handheld.Vibrate();
		}
	}
}
