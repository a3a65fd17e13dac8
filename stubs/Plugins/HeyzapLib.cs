// Stand-in of the Heyzap SDK (leaderboards, achievements, ads): each call is printed; the player is not signed in.
using Headless;

public class HeyzapLib
{
	public static void load() { Player.Print("HeyzapLib.load(): not signed in"); }
	public static void enableAds() { Player.Print("HeyzapLib.enableAds(): no ads served"); }
	public static void checkin() { Player.Print("HeyzapLib.checkin(): not signed in"); }
	public static void showLeaderboards() { Player.Print("HeyzapLib.showLeaderboards(): not signed in"); }

	// One achievement id or a comma-separated list.
	public static void unlockAchievement(string achievementIds)
	{
		Player.Print("HeyzapLib.unlockAchievement(" + achievementIds + "): not signed in");
	}
}
