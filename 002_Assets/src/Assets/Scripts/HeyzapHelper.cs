/*
 * Serializable pair of achievement ID strings, one marked for iOS.
 */
using System;

public class HeyzapHelper
{
	[Serializable]
	public class HeyzapAchievement
	{
		public string achievementID = string.Empty;
		public string achievementIDIos = string.Empty;
	}
}
